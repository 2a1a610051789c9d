/*
 * Holds a pair of integers and defines shift operators that apply the same shift to both values,
 * returning a new instance and leaving the operand unchanged.
 */
namespace RenleTia
{
    using System.Runtime.CompilerServices;

    public class ShiftClass
    {
        public int valA;
        public int valB;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShiftClass(int valA, int valB)
        {
            this.valA = valA;
            this.valB = valB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ShiftClass operator <<(ShiftClass shift, int count)
        {
            // For example, (3, 5) << 2 gives (12, 20); bits shifted past the top of an int are
            // lost, and count is masked to its low five bits, so << 33 acts as << 1.
            int a = shift.valA << count;
            int b = shift.valB << count;
            return new ShiftClass(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ShiftClass operator >>(ShiftClass shift, int count)
        {
            // This is an arithmetic shift on int, so negative values keep their sign: (-8, 9) >> 1
            // gives (-4, 4).
            int a = shift.valA >> count;
            int b = shift.valB >> count;
            return new ShiftClass(a, b);
        }
    }
}
