/*
 * Catalogue record of a water-cooling CPU block.
 */
public class PartDescCPUBlock : PartDesc
{
}
