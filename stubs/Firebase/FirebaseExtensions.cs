// Stands in for Firebase.Extensions: ContinueWithOnMainThread hands the continuation to Unity's main
// thread, where the engine stand-in's frame loop runs it (a plain ContinueWith runs on the thread pool).
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Extensions;

public static class TaskExtension
{
    public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation) => task.ContinueWith(continuation, Engine.scheduler);
    public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation) => task.ContinueWith(continuation, Engine.scheduler);
    public static Task<TResult> ContinueWithOnMainThread<T, TResult>(this Task<T> task, Func<Task<T>, TResult> continuation) => task.ContinueWith(continuation, Engine.scheduler);
}
