/*
 * Catalogue record of a processor.
 */
public class PartDescCPU : PartDesc
{
}
