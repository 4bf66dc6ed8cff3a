namespace RadiosondeParsingLibrary
{
    /// <summary>
    /// Parser used for iMet-54 radiosondes. The only frame layout known here is the iMet-1 one,
    /// so it decodes the same frames.
    /// </summary>
    public class IMet54Parser : IMet1Parser
    {
    }
}
