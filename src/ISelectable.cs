/*
 * Marks a part of a PC that can be selected and outlined (a plug).
 */
public interface ISelectable
{
}
