namespace TelroFen.Revit.ExcelReader.Utils {
    /// <summary>
    /// A read-only argument value.
    /// </summary>
    public interface IArgument<T> {
        T Value { get; }
    }
}
