namespace BeastBreaker.Resources
{
    // A counted amount with an optional maximum (-1 for none).
    public class Resource
    {
        public int amount;
        /// <summary>
        /// max and flag are fixed at construction; only amount changes.
        /// </summary>
        public readonly int max;
        public readonly bool flag;

        public Resource(int amount, int max, bool flag)
        {
            this.amount = amount;
            this.max = max;
            this.flag = flag;
        }
    }
}
