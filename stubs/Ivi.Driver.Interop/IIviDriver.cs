/*=============================================================================

    Stand-in for Ivi.Driver.Interop, the interop assembly of the IVI driver
    interfaces (IVI-COM). Only the member this project calls: IIviDriver.Initialize,
    which an IVI-COM driver implements.

 =============================================================================*/

namespace Ivi.Driver.Interop
{
    public interface IIviDriver
    {
        void Initialize(string ResourceName, bool IdQuery, bool Reset, string OptionString);
    }
}
