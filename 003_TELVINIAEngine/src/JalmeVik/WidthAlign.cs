namespace JalmeVik
{
    public enum WidthAlign
    {
        None,
        Left,
        Center,
        Right,
    }
}
