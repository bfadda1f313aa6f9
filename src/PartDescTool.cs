/*
 * Catalogue record of a tool, tool upgrade, program or USB drive.
 */
public class PartDescTool : PartDesc
{
}
