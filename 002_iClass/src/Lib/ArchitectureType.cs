/*
 * Processor architectures with explicit numeric codes; 4, 7 and 8 are not assigned.
 */
namespace iClass.Lib
{
    public enum ArchitectureType
    {
        x86 = 0,
        MIPS = 1,
        Alpha = 2,
        PowerPC = 3,
        ARM = 5,
        IA64 = 6,
        x64 = 9
    }
}
