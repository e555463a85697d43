namespace WeldeNorHelper.Utilities
{
    /// <summary>
    /// The change of case that TextToList.GetTextList makes to each name.
    /// </summary>
    public enum TextToListModifiers
    {
        None,
        TOUpper,
        ToLower,
        ToUpperInvaRiant,
        ToLowerInvaRiant
    }
}
