/*
 * Catalogue record of a headset.
 */
public class PartDescHeadsetPerif : PartDesc
{
}
