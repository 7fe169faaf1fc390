/*
 * Declares an empty internal class with no members and no base type besides object.
 */
namespace NorraVo
{
    class TransparentTabControl
    {
    }
}
