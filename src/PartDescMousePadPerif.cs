/*
 * Catalogue record of a mouse pad.
 */
public class PartDescMousePadPerif : PartDesc
{
}
