namespace pelvavio.Base.Workspaces
{
    /// <summary>
    /// The panels of the main window; each keeps its layout in the settings under its name.
    /// </summary>
    public enum ScreenComponent
    {
        COMPONENT_PHOTO_SELECTOR,
        COMPONENT_EDIT_LIST,
        PHOTO_INFO_RIGHT,
        BirdsEye
    }
}
