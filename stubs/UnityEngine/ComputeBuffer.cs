// Stand-in for the engine's GPU buffer (not the engine's code): it keeps the data it was given.
using System;

namespace UnityEngine
{
    public class ComputeBuffer
    {
        public readonly int count;
        public readonly int stride;
        public readonly object[] Data;
        public bool IsReleased { get; private set; }

        public ComputeBuffer(int count, int stride)
        {
            this.count = count;
            this.stride = stride;
            Data = new object[count];
        }

        public void SetData(Array data, int managedBufferStartIndex, int computeBufferStartIndex, int count)
        {
            for (int i = 0; i < count; i++)
                Data[computeBufferStartIndex + i] = data.GetValue(managedBufferStartIndex + i);
        }

        public void Release() => IsReleased = true;
    }
}
