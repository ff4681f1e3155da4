namespace Skins
{
    /// <summary>Marks the assembly that holds the program's skin: this one, with Skins.Properties.Resources.</summary>
    internal static class ApplicationSkins
    {
    }
}
