/// <summary>
/// Declares a single parameterless Collect method, with no return value, for implementing types to
/// supply.
/// </summary>
public interface ICollectable
{
    void Collect();
}
