// Stand-in for the ads plug-in's namespace (EasyMobile): Level2 and Level3 import it and call nothing.
namespace EasyMobile
{
    public static class Advertising { }
}
