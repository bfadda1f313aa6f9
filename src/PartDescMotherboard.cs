/*
 * Catalogue record of a motherboard.
 */
public class PartDescMotherboard : PartDesc
{
}
