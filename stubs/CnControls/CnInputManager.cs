// Stand-in for the CnControls virtual-input package: a small working replacement written from this
// project's callers.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly List<VirtualAxis> axes = new List<VirtualAxis>();

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            axes.Add(axis);
        }

        public static void UnregisterVirtualAxis(VirtualAxis axis)
        {
            axes.Remove(axis);
        }

        /// <summary>
        /// The first non-zero value among the axes of that name, 0 when none.
        /// </summary>
        public static float GetAxis(string name)
        {
            foreach (VirtualAxis axis in axes)
            {
                if (axis.Name == name && axis.Value != 0)
                {
                    return axis.Value;
                }
            }
            return 0;
        }
    }
}
