/*
 * Catalogue record of a keyboard.
 */
public class PartDescKeyboardPerif : PartDesc
{
}
