// Stand-in for the FlatRedBall engine: timed method calls, run by FlatRedBallServices.Update.
using System.Collections.Generic;
using System.Reflection;

namespace FlatRedBall.Instructions
{
    public abstract class Instruction
    {
        /// <summary>
        /// In TimeManager.CurrentTime seconds.
        /// </summary>
        public double TimeToExecute;

        public abstract void Execute();
    }

    /// <summary>
    /// Calls the named method of the target, private ones too, with the arguments.
    /// </summary>
    public class MethodInstruction<T> : Instruction
    {
        private readonly T mTarget;
        private readonly string mMethodName;
        private readonly object[] mArguments;

        public MethodInstruction(T target, string methodName, object[] arguments, double timeToExecute)
        {
            mTarget = target;
            mMethodName = methodName;
            mArguments = arguments;
            TimeToExecute = timeToExecute;
        }

        public override void Execute()
        {
            typeof(T).GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(mTarget, mArguments);
        }
    }

    public class InstructionList : List<Instruction>
    {
    }

    public static class InstructionManager
    {
        private static readonly InstructionList mInstructions = new InstructionList();
        private static double mPausedAt;

        public static InstructionList Instructions
        {
            get { return mInstructions; }
        }

        internal static bool IsEnginePaused { get; private set; }

        public static void Add(Instruction instruction)
        {
            mInstructions.Add(instruction);
        }

        /// <summary>
        /// Nothing moves and no instruction runs until UnpauseEngine.
        /// </summary>
        public static void PauseEngine()
        {
            if (!IsEnginePaused)
            {
                IsEnginePaused = true;
                mPausedAt = TimeManager.CurrentTime;
            }
        }

        /// <summary>
        /// Pending instructions move on by the time spent paused.
        /// </summary>
        public static void UnpauseEngine()
        {
            if (!IsEnginePaused)
            {
                return;
            }
            IsEnginePaused = false;
            double pausedFor = TimeManager.CurrentTime - mPausedAt;
            List<InstructionList> lists = new List<InstructionList>();
            lists.Add(mInstructions);
            foreach (Sprite sprite in SpriteManager.Sprites)
            {
                lists.Add(sprite.Instructions);
            }
            foreach (InstructionList list in lists)
            {
                foreach (Instruction instruction in list)
                {
                    instruction.TimeToExecute += pausedFor;
                }
            }
        }

        /// <summary>
        /// Runs the due instructions one at a time, earliest first, so that one that clears or
        /// adds to the list is seen by the next.
        /// </summary>
        internal static void ExecuteDue(InstructionList list)
        {
            while (!IsEnginePaused)
            {
                Instruction next = null;
                foreach (Instruction instruction in list)
                {
                    if (instruction.TimeToExecute <= TimeManager.CurrentTime &&
                        (next == null || instruction.TimeToExecute < next.TimeToExecute))
                    {
                        next = instruction;
                    }
                }
                if (next == null)
                {
                    return;
                }
                list.Remove(next);
                next.Execute();
            }
        }
    }
}
