/// <summary>
/// What a ComponentItem row asks for: one of the resources or the required technology.
/// </summary>
public enum ComponentType
{
    DarkMatter,
    Silver,
    Alloys,
    Electronics,
    Heluim,
    Technology
}
