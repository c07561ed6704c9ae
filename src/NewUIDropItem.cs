/// <summary>
/// Drop area of a NewUIDragDrop exercise, counting the items put into it.
/// </summary>
public class NewUIDropItem : NewUIRect
{
    public int dragItemCount;
}
