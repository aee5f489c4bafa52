namespace JalmeVik
{
    public enum HeightAlign
    {
        None,
        Top,
        Center,
        Bottom,
    }
}
