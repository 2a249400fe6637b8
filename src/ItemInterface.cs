/// <summary>
/// An item known by its name and ID.
/// </summary>
public interface ItemInterface
{
    string name { get; }
    int ID { get; }
}
