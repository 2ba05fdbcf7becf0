// Stand-in for the IVI Session Factory COM interop assembly (Ivi.SessionFactory.Interop).
// Part 033 only creates an IviSessionFactoryClass to find this assembly and list it among the
// references of IVI-COM drivers; no factory member is called, so the class holds none.
namespace Ivi.SessionFactory.Interop
{
    public class IviSessionFactoryClass
    {
    }
}
