namespace GartaVio
{
    /// <summary>
    /// Values of StdSession.ServiceRendered: Y for a serviced session, N for an absence.
    /// </summary>
    public enum YesNoNeedDoc
    {
        Y,
        N,
        NeedDoc
    }
}
