/*
 * Numeric ID that, with the command-set GUID, identifies the package's menu command.
 */
namespace TorlaTra.TopLevelMenu
{
    static class PkgCmdIDList
    {
        public const uint cmdExpandZen = 0x0100;
    };
}
