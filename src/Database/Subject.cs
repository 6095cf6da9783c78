namespace STSP.Database
{
    /// <summary>
    /// Training subjects whose lesson counts the score board keeps.
    /// </summary>
    enum Subject
    {
        Sg1__NavigateTrains
    }
}
