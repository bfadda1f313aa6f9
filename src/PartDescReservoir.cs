/*
 * Catalogue record of a water-cooling reservoir.
 */
public class PartDescReservoir : PartDesc
{
}
