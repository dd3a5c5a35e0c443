/*
 * Immutable pair of counts: TotalSum counts every reference including repeats, and
 * SumWithoutDuplicate counts the distinct ones.
 */
namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public readonly struct CalculateVariableReferenceResult
    {
        public int TotalSum { get; }
        public int SumWithoutDuplicate { get; }

        public CalculateVariableReferenceResult(int totalSum, int sumWithoutDuplicate)
        {
            TotalSum = totalSum;
            SumWithoutDuplicate = sumWithoutDuplicate;
        }
    }
}
