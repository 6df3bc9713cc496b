// Stand-in for DOTween (DG.Tweening), which is not on NuGet: sequences of callbacks and intervals, run in order
// as FrameRunner advances the time.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Sequence> playing = new();

        public static Sequence Sequence() => new Sequence();

        internal static void Advance(float deltaTime)
        {
            foreach (var sequence in playing.ToArray())
            {
                if (sequence.Advance(deltaTime)) playing.Remove(sequence);
            }
        }
    }

    public class Sequence
    {
        private readonly Queue<(float interval, Action callback)> steps = new();
        private float elapsed;

        public Sequence AppendCallback(Action callback)
        {
            steps.Enqueue((0, callback));
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            steps.Enqueue((interval, null));
            return this;
        }

        public Sequence Play()
        {
            DOTween.playing.Add(this);
            return this;
        }

        // Runs the steps whose time has come; true once all have run.
        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            while (steps.Count > 0 && elapsed >= steps.Peek().interval)
            {
                var step = steps.Dequeue();
                elapsed -= step.interval;
                step.callback?.Invoke();
            }
            return steps.Count == 0;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Sequence sequence)
        {
            if (sequence != null) DOTween.playing.Remove(sequence);
        }
    }
}
