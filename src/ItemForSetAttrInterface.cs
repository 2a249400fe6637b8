/// <summary>
/// An item whose stats are set on the player through setAttr.
/// </summary>
public interface ItemForSetAttrInterface
{
    ItemSetAttr setAttr { get; }
}
