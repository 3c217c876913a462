/// <summary>
/// Contract with one method for objects that can regenerate themselves.
/// </summary>
public interface IRegeneratable
{
    void Regenerate();
}
