// Stand-in for the CnControls virtual-input package: a small working replacement written from this
// project's callers.
namespace CnControls
{
    public class VirtualAxis
    {
        public string Name { get; set; }
        public float Value { get; set; }

        public VirtualAxis(string name)
        {
            Name = name;
        }
    }
}
