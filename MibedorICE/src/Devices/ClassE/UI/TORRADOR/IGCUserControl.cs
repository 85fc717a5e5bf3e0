/*
 * Control contract: refresh, commit with a bool result, and apply live ICoreResultsE data.
 */
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassE.UI.TORRADOR
{
    internal interface IGCUserControl
    {
        void DoUpdate();
        bool DoCommit();
        void UpdateLive(ICoreResultsE dat);
    }
}
