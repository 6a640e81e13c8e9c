using System;
using System.Collections;
using UnityEngine;


/**
 * SGFCoroutine interface
 *
 * Functions are identical to [Coroutine](http://docs.unity3d.com/ScriptReference/Coroutine.html)
 */
public class SGFCoroutine
{
    internal SGFCoroutine(IEnumerator routine)
    {
        _routine = routine;
    }

    /// Unity coroutine
    internal Coroutine Coroutine
    {
        get;
        set;
    }

    public bool IsRunning
    {
        get;
        protected set;
    }

    public bool Cancelled
    {
        get;
        protected set;
    }

    public Exception RunException
    {
        get;
        protected set;
    }

    internal IEnumerator Run()
    {
        IsRunning = true;

        while (IsRunning)
        {
            // Cancellation is only checked between steps, so a step already running finishes
            // before the routine stops.
            if (Cancelled)
            {
                // Cancellation is reported through RunException so that Result throws for a
                // cancelled routine.
                RunException = new SGFCoroutineCancelledException();
                IsRunning = false;

                yield break;
            }
            else
            {
                try
                {
                    if (!_routine.MoveNext())
                    {
                        IsRunning = false;
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged and stored instead of rethrown so the Unity
                    // coroutine can end without an error.
                    Debug.LogError("SGFCoroutine execution failed. Exception: " + e);
                    RunException = e;
                    IsRunning = false;
                }

                // Runs even after a failure or after the last step, so the final value yielded can
                // still be taken as the result.
                if (ProcessRoutineValue(_routine.Current))
                {
                    // For SGFCoroutine<T>, the first yielded value of type T ends the routine and
                    // becomes the result.
                    yield break;
                }

                yield return _routine.Current;
            }
        }
    }

    protected virtual bool ProcessRoutineValue(object value)
    {
        return false;
    }

    /// Halts execution of the game until this specific coroutine is finished.
    public Coroutine WaitForCompletion()
    {
        // Null until Coroutine has been assigned.
        return Coroutine;
    }

    /// Ends the specific coroutine
    public void Cancel()
    {
        Cancelled = true;
    }

    private IEnumerator _routine;
}


/**
 * Version of SGFCoroutine that returns a value
 *
 * Functions are identical to [Coroutine](http://docs.unity3d.com/ScriptReference/Coroutine.html)
 */
public sealed class SGFCoroutine<T> : SGFCoroutine
{
    /// Creates a new SGF coroutine with a return type
    public SGFCoroutine(IEnumerator routine)
        : base(routine) {
    }

    public T Result
	{
		get
		{
			// A stored failure or cancellation is rethrown each time the result is read; without
			// one, the default of T comes back if no result was ever produced.
			if (RunException != null)
				throw RunException;
			else
				return _result;
		}
	}

    protected override bool ProcessRoutineValue(object value)
    {
        var isExpectedType = false;

        if (value != null)
        {
            // A null value is never taken as the result, even when T allows null.
            if (value is T)
            {
                _result = (T)value;
                isExpectedType = true;
            }
        }

        return isExpectedType;
    }

    private T _result;
}


/**
 * An exception indicating that an SGF Coroutine has been cancelled.
 */
public class SGFCoroutineCancelledException : Exception
{
    public SGFCoroutineCancelledException()
        : base("SGFCoroutine cancelled.") {
    }
}
