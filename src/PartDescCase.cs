/*
 * Catalogue record of a computer case.
 */
public class PartDescCase : PartDesc
{
}
