using System;
using System.Runtime.Serialization;

namespace Engineer.Data.OutputData
{
    /// <summary>
    /// The crossover filters of all outputs, keyed by their device index: output n has the
    /// low-pass 2(n-1) and the high-pass 2(n-1)+1.
    /// </summary>
    [Serializable()]
    public class CrossOverPool : IndexedBaseDataCollection, IBaseDataContainer, ICloneable
    {
        public CrossOverPool()
        {
        }
        protected CrossOverPool(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public void HookAll()
        {
            foreach (IBaseDataContainer i in Values)
            {
                (i as CrossOverFilter).HookMembers();
            }
        }

        public CrossOverFilter GetFilterByIndex(int index)
        {
            if (!ContainsKey(index))
            {
                Add(index, new CrossOverFilter((byte)index));
            }
            return this[index] as CrossOverFilter;
        }

        public CrossOverFilter[] GetCrossOvers(int channel)
        {
            int first = (channel - 1) * 2;
            return new CrossOverFilter[] { GetFilterByIndex(first), GetFilterByIndex(first + 1) };
        }

        public new object Clone()
        {
            var pool = new CrossOverPool();
            foreach (CrossOverFilter f in Values)
            {
                var clone = f.Clone() as CrossOverFilter;
                pool.Add(clone.Index, clone);
            }
            return pool;
        }

        public override void SendData()
        {
            foreach (IBaseDataContainer i in Values)
            {
                CrossOverFilter filter = i as CrossOverFilter;
                filter.CanSend = true;
                filter.SendData();
            }
        }
    }
}
