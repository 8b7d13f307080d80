/// <summary>
/// Kinds of item in the item table (Protoitem.type).
/// </summary>
public enum ItemTypeMode
{
    ItemTypeMode_Item = 1,
    ItemTypeMode_Icon = 2,
}
