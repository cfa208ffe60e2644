/// <summary>
/// A page of the help screen (HelpCategoryBtn.Category, ShowHelp.helpCategory); the name is part of
/// the PlayerPrefs keys Help keeps per page.
/// </summary>
public enum HelpCategory
{
    Help
}
