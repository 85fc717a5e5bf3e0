/*
 * Hosts a SectionGrid that shows the members of a fractional distribution group, and passes load,
 * change and commit calls straight through to the grid.
 */
using System;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    internal partial class UserControlRedistribution : UserControl
    {
        IFractionalDistributionGroup iGroup;

        public UserControlRedistribution()
        {
            InitializeComponent();
        }

        public UserControlRedistribution(IFractionalDistributionGroup iObj)
        {
            InitializeComponent();
            OnContentLoad(iObj);
        }

        /// <summary>
        /// After the parameterless constructor, this must run before the other calls. A null iObj
        /// throws when its Array is read.
        /// </summary>
        public void OnContentLoad(IFractionalDistributionGroup iObj)
        {
            iGroup = iObj;
            sectionGrid1.OnContentLoad(iGroup.Array);
        }
        public void OnContentChanged(IDeviceObject pIObj)
        {
            sectionGrid1.OnContentChanged(pIObj);
        }
        public void OnContentCommit()
        {
            sectionGrid1.OnContentCommit();
        }
    }
}
