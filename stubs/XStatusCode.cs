// Stand-in for the outside status-code library: the codes that the back end raises.
namespace Torbetor
{
    public enum XStatusCode
    {
        FTA_JobIdAlreadyRegistered,
        FTA_InvalidJobIdentifier
    }
}
