/*
 * Catalogue record of a mouse.
 */
public class PartDescMousePerif : PartDesc
{
}
