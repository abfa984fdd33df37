// Stand-in for the BackEnd SDK: the namespace that src/SelectItemInfo.cs imports; nothing of it is called.
namespace BackEnd
{
    public static class Backend { }
}
