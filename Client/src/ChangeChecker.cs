/// <summary>
/// Flag a window polls in Update: it reads true once after each change of a registered type, and
/// once at first, so a new window fills itself.
/// </summary>
public class ChangeChecker
{
    bool isUpdated = true;

    public bool IsUpdated
    {
        get
        {
            var result = isUpdated;
            isUpdated = false;
            return result;
        }
        set { isUpdated = value; }
    }
}
