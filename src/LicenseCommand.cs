/*
 * Registry action chosen from the command argument; Undefined marks an unrecognized command.
 */
namespace RegProducts
{
    public enum LicenseCommand
    {
        Undefined = 0,
        SaveLicense = 1,
        ClearLicense = 2
    }
}
