/*
 * Catalogue record of a power supply.
 */
public class PartDescPSU : PartDesc
{
}
