/*
 * Catalogue record of a cooler: air or liquid CPU cooler, case fan or radiator.
 */
public class PartDescCooler : PartDesc
{
}
