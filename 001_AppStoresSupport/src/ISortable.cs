/// <summary>
/// Marks the object as sortable by SortMethod
/// </summary>
public interface ISortable {
    void SetSortMethod(SortMethod sortMethod);
}
