/*
 * An Entry subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace QMath
{
    public class MathEntry : Entry
    {
    }
}
