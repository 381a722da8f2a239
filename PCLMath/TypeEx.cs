/*
 * Declares binary add, subtract, multiply, divide and Eq operations on TypeEx values, each
 * returning a TypeEx.
 */
namespace PCLMath
{
    public abstract class TypeEx
    {
        public abstract TypeEx Add(TypeEx e1, TypeEx e2);

        public abstract TypeEx Sub(TypeEx e1, TypeEx e2);

        public abstract TypeEx Mul(TypeEx e1, TypeEx e2);

        public abstract TypeEx Div(TypeEx e1, TypeEx e2);

        public abstract TypeEx Eq(TypeEx e1, TypeEx e2);
    }
}
