// Replacement for the UnityAsync library: awaits a condition without blocking the caller.
using System;
using System.Threading.Tasks;

namespace UnityAsync
{
    public static class Await
    {
        public static Until Until(Func<bool> condition)
        {
            return new Until(condition);
        }
    }

    public class Until
    {
        readonly Func<bool> condition;

        public Until(Func<bool> condition)
        {
            this.condition = condition;
        }

        // Completes once the condition holds; cancelled, without running the rest, if the owner is destroyed first.
        public async Task ConfigureAwait(UnityEngine.Object owner)
        {
            while (!condition())
            {
                if (owner == null) throw new OperationCanceledException();
                // Polls on a timer, not once per frame as UnityAsync does.
                await Task.Delay(1);
            }
        }
    }
}
