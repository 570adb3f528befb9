/// <summary>
/// Marks the object as filterable by category
/// </summary>
public interface ICategorizable {
    /// <summary>
    /// Filters are added and removed one integer category at a time.
    /// </summary>
    void AddCategoriesFilter(int category);
    void RemoveCategoriesFilter(int category);
}
