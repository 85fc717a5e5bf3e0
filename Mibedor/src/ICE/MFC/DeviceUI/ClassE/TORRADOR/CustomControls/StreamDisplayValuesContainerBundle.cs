/*
 * Plain data holders: a bundle keeps a list of containers, and each container pairs an array of
 * float values with a timestamp string.
 */
using System.Collections.Generic;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls
{
    class StreamDisplayValuesContainerBundle
    {
        /// <summary>
        /// Created with the bundle, so callers can add containers without a null check.
        /// </summary>
        public List<StreamDisplayaluesContainer> bundleOfArrays = new List<StreamDisplayaluesContainer>();

        public StreamDisplayValuesContainerBundle()
        {
        }


    }


    class StreamDisplayaluesContainer
    {
        public float[] subItemsArray;
        public string Timestamp;

        public StreamDisplayaluesContainer()
        {
        }
    }
}
