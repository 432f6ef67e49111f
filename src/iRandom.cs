using System;

public sealed class iRandom {

    /// <summary>
    /// Seeds from the clock on every call, so calls within the same tick return the same sequence.
    /// </summary>
    public static Random Random() {
        return new Random((int)DateTime.Now.Ticks);
    }

    /// <summary>
    /// end is exclusive.
    /// </summary>
    public static int Range(int start, int end) {
        return Random().Next(start, end);
    }
}
