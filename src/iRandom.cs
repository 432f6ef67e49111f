using System;

public sealed class iRandom {

    private static readonly Random random = new Random((int)DateTime.Now.Ticks);

    /// <summary>
    /// One generator, seeded from the clock once, so calls in quick succession differ.
    /// </summary>
    public static Random Random() {
        return random;
    }

    /// <summary>
    /// end is exclusive.
    /// </summary>
    public static int Range(int start, int end) {
        return Random().Next(start, end);
    }
}
