/// <summary>
/// Item of a NewUIDragDrop exercise: it knows its exercise and the drop area it was put into,
/// null while it lies in the starting area.
/// </summary>
public class NewUIDragItem : NewUIRect
{
    public NewUIDragDrop dragDrop;
    public NewUIDropItem parentDropItem;
}
