/*
 * Marks a component that only holds a UI's Inspector references (texts, buttons, images) for the
 * behaviour beside it, such as UIPopupAlertVariable for UIPopupAlert. It has no members.
 */

public interface UIVariable
{
}
