/*
 * Collects delegates with their arguments from any thread and runs them in order when Execute is
 * called. Add and Execute share one lock, so an Add from another thread waits while Execute drains
 * the queue, and every task runs while the lock is held.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SharedLib
{
    public class TasksQueue
    {
        private object lockObj = new object();

        public void Execute()
        {
            lock (lockObj)
            {
                // Count is rechecked on each pass, so tasks added during the loop, including by a
                // running task on this thread since the lock is reentrant, also run before Execute
                // returns.
                while (tasksQueue.Count > 0)
                {
                    // The task is dequeued before it runs; if it throws, DynamicInvoke wraps the
                    // error in TargetInvocationException, Execute stops and the later tasks stay
                    // queued.
                    tasksQueue.Dequeue().Invoke();
                }
            }
        }

        //Collections.Generic.Queue storage taks for invoke into other thread
        private Queue<TaksForInvoke> tasksQueue = new Queue<TaksForInvoke>();

        //TaskForInvoke Structure
        private struct TaksForInvoke
        {
            private Delegate Method;
            private object[] Args;

            /// <summary>
            /// Args stays null for a parameterless Action, which DynamicInvoke accepts.
            /// </summary>
            public TaksForInvoke(Delegate _method, object[] _args = null)
            {
                Method = _method;
                Args = _args;
            }

            public void Invoke()
            {
                Method.DynamicInvoke(Args);
            }
        }

        private void AddMethod(TaksForInvoke methodToAdd)
        {
            lock (lockObj)
            {
                tasksQueue.Enqueue(methodToAdd);
            }
        }

        public void Add(Action method)
        {
            AddMethod(new TaksForInvoke(method));
        }

        /// <summary>
        /// Arguments are boxed into an object array and matched to parameters at invoke time; the
        /// generic signature ensures their types fit the delegate.
        /// </summary>
        public void Add<T>(Action<T> method, T arg1)
        {
            AddMethod(new TaksForInvoke(method, new object[] { arg1 }));
        }

        public void Add<T1, T2>(Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            AddMethod(new TaksForInvoke(method, new object[] { arg1, arg2 }));
        }

        public void Add<T1, T2, T3>(Action<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            AddMethod(new TaksForInvoke(method, new object[] { arg1, arg2, arg3 }));
        }

        public void Add<T1, T2, T3, T4>(Action<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            AddMethod(new TaksForInvoke(method, new object[] { arg1, arg2, arg3, arg4 }));
        }
    }
}
