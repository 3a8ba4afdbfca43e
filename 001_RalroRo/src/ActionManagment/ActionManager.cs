using System;
using System.Collections;
using System.Collections.Generic;
using RalroRo.DataStructures;
using UnityEngine;

namespace ActionManagment
{
    public class ActionManager : MonoBehaviour
    {
        #region JOBS

        private class ActionJob : BaseJob
        {
            /// <summary>
            /// Generate priorities appear to order fields for generated code; the values only need
            /// to stay consistent across job types.
            /// </summary>
            [Generate(0)] 
            public Action Job;
        }

        private class ActionFloatJob : BaseJob
        {
            [Generate(0)]
            public Action<float> Job;
        }

        /// <summary>
        /// Managed jobs store a caller and hand it back to the callback, so the callback can be a
        /// delegate that captures nothing.
        /// </summary>
        private class ManagedActionJob : BaseJob
        {
            [Generate(0)]
            public Action<object> Job;
            [Generate(10)]
            public object Caller;
        }

        private class ManagedActionFloatJob : BaseJob
        {
            [Generate(0)]
            public Action<object, float> Job;
            [Generate(10)]
            public object Caller;
        }

        private class ManagedActionTweenJob : BaseJob
        {
            [Generate(0)]
            public Action<ActionTweenRunner> Job;
            [Generate(10)]
            public ActionTweenRunner Caller;
        }

        private class ManagedEnumeratorJob : BaseJob
        {
            [Generate(0)]
            public IEnumerator Job;
        }

        /// <summary>
        /// Shared instance, so the end-of-frame wait does not allocate a new object each frame.
        /// </summary>
        public static YieldInstruction WaitForEndOfFrame = new WaitForEndOfFrame();

        #endregion

        /// <summary>
        /// Creates every worker. Scaled and unscaled variants are separate lists, so each list only
        /// ever advances with one kind of delta.
        /// </summary>
        private void RegisterInternalInvokers()
        {
            conditionalActionWorker = new ConditionalActionWorker();
            managedConditionalActionWorker = new ManagedConditionalActionWorker();

            delayedActionWorkerScaled = new DelayedActionWorker();
            delayedActionWorkerUnscaled = new DelayedActionWorker();
            managedDelayedActionWorkerScaled = new ManagedDelayedActionWorker();
            managedDelayedActionWorkerUnscaled = new ManagedDelayedActionWorker();

            lateUpdateOnceWorker = new LateUpdateOnceWorker();
            endOfFrameOnceActionWorker = new EndOfFrameOnceActionWorker();
            managedLateUpdateOnceWorker = new ManagedLateUpdateOnceWorker();
            managedEndOfFrameOnceActionWorker = new ManagedEndOfFrameOnceActionWorker();

            periodicActionFloatWithCallbackWorkerScaled = new PeriodicActionFloatWithCallbackWorker();
            periodicActionFloatWithCallbackWorkerUnscaled = new PeriodicActionFloatWithCallbackWorker();
            managedPeriodicActionFloatWithCallbackWorkerScaled = new ManagedPeriodicActionFloatWithCallbackWorker();
            managedPeriodicActionFloatWithCallbackWorkerUnscaled = new ManagedPeriodicActionFloatWithCallbackWorker();

            periodicActionFloatWorkerScaled = new PeriodicActionFloatWorker();
            periodicActionFloatWorkerUnscaled = new PeriodicActionFloatWorker();
            managedPeriodicActionFloatWorkerScaled = new ManagedPeriodicActionFloatWorker();
            managedPeriodicActionFloatWorkerUnscaled = new ManagedPeriodicActionFloatWorker();

            repeatActionWorkerScaled = new RepeatActionWorker();
            repeatActionWorkerUnscaled = new RepeatActionWorker();
            managedRepeatActionWorkerScaled = new ManagedRepeatActionWorker();
            managedRepeatActionWorkerUnscaled = new ManagedRepeatActionWorker();

            managedUpdateEnumeratorWorker = new ManagedUpdateEnumeratorWorker();

            updateActionFloatWorkerScaled = new UpdateActionFloatWorker();
            updateActionFloatWorkerUnscaled = new UpdateActionFloatWorker();
            managedUpdateActionFloatWorkerScaled = new ManagedUpdateActionFloatWorker();
            managedUpdateActionFloatWorkerUnscaled = new ManagedUpdateActionFloatWorker();

            managedUpdateActionTweenWorker = new ManagedUpdateActionTweenWorker();

            updateActionWorker = new UpdateActionWorker();

            lateUpdateWorker = new LateUpdateWorker();
            endOfFrameActionWorker = new EndOfFrameActionWorker();
            managedUpdateActionWorker = new ManagedUpdateActionWorker();
            managedEndOfFrameActionWorker = new ManagedEndOfFrameActionWorker();
            managedLateUpdateWorker = new ManagedLateUpdateWorker();
        }

        #region WORKER HELPER CLASS

        /// <summary>
        /// Pooled list of jobs of one kind, stepped with one delta source. T is the concrete worker
        /// type and W is the job type it stores.
        /// </summary>
        private abstract class BaseWorker<T, W> : ListTemplate<W>, IJobFinish where T: BaseWorker<T, W> where W: BaseJob
        {
            private const int DEFAULT_INDEX = -1;
            private int firstAvailableIndex = DEFAULT_INDEX;
            private bool needCheckConsistency = false;
            private bool isActive = false;

            public void Invoke(float delta)
            {
                if (!isActive)
                    return;

                // size is read on every pass, so a job added by a callback during this loop is
                // appended and can be reached in the same pass.
                for (var i = 0; i < size; i++)
                {
                    var worker = array[i];
                    // Finished jobs stay in the array until Sort moves them back, so the Active
                    // check is what keeps them from running again.
                    if (worker.Active)
                        if (worker.Frame != frameCount)
                            worker.MoveNext(delta);
                }

                // Compaction waits until the whole pass is done, so slots are never reordered
                // while the loop is still indexing them.
                Sort();
            }

            /// <summary>
            /// Compacts the list after any job finished, moving active jobs to the front and
            /// finished ones to the back so their slots can be reused. Example: [A, x, B, y] with A
            /// and B active becomes [A, B, x, y], and the next free slot is index 2.
            /// </summary>
            private void Sort()
            {
                if (!needCheckConsistency)
                    return;

                firstAvailableIndex = DEFAULT_INDEX;
                var last = size - 1;
                // The scan from the back never revisits slots already swapped, because last
                // shrinks past each active job it takes.
                for (var i = 0; i < size; i++)
                {
                    var job = array[i];
                    if (!job.Active)
                    {
                        var changeOccured = false;
                        // Looks only above i for an active job to pull forward. Slots above last
                        // are already known to hold finished jobs.
                        for (var l = last; l > i; l--)
                        {
                            var last_job = array[l];
                            if (last_job.Active)
                            {
                                array[i] = last_job;
                                array[l] = job;
                                firstAvailableIndex = i + 1;
                                last = l - 1;
                                changeOccured = true;
                                break;
                            }
                        }

                        // No active job remains above i, so everything from i onward is free. If
                        // that happens at index 0, the worker holds no active job and Invoke skips
                        // it until GetJob is called again.
                        if (!changeOccured)
                        {
                            firstAvailableIndex = i;
                            if (i == 0)
                                isActive = false;
                            break;
                        }
                    }

                }

                needCheckConsistency = false;
            }

            protected abstract W GetObject { get; }

            /// <summary>
            /// Hands out a pooled job. It reuses the first free slot left by Sort when one exists,
            /// and otherwise allocates a new job and appends it.
            /// </summary>
            protected W GetJob
            {
                get
                {
                    W j;
                    // The index is valid only between a Sort and the end of the list. After an Add
                    // it drops back to -1, so further requests allocate new jobs until the next
                    // Sort marks free slots again.
                    if (firstAvailableIndex > DEFAULT_INDEX && firstAvailableIndex < size)
                    {
                        j = array[firstAvailableIndex];
                        firstAvailableIndex++;
                    }
                    else
                    {
                        j = GetObject;
                        // The back-reference lets the job reach this worker, which implements
                        // IJobFinish, when it finishes.
                        j.worker = this;
                        Add(j);
                        firstAvailableIndex = DEFAULT_INDEX;
                    }

                    // Reset runs before the caller assigns its fields, so values left over from
                    // the job's previous use are cleared first and then overwritten.
                    j.Reset();

                    // Wakes the worker. Sort may have set it to inactive when the list emptied.
                    isActive = true;

                    return j;
                }
            }

            /// <summary>
            /// Only raises a flag. The actual compaction happens in Sort, after the current Invoke
            /// pass ends.
            /// </summary>
            public void OnJobFinish()
            {
                needCheckConsistency = true;
            }
        }

        #endregion

        #region UPDATE WORKERS

        #region MEMBERS

        private ConditionalActionWorker conditionalActionWorker;
        private ManagedConditionalActionWorker managedConditionalActionWorker;

        private DelayedActionWorker delayedActionWorkerScaled;
        private DelayedActionWorker delayedActionWorkerUnscaled;
        private ManagedDelayedActionWorker managedDelayedActionWorkerScaled;
        private ManagedDelayedActionWorker managedDelayedActionWorkerUnscaled;

        private LateUpdateOnceWorker lateUpdateOnceWorker;
        private EndOfFrameOnceActionWorker endOfFrameOnceActionWorker;
        private ManagedLateUpdateOnceWorker managedLateUpdateOnceWorker;
        private ManagedEndOfFrameOnceActionWorker managedEndOfFrameOnceActionWorker;

        private PeriodicActionFloatWithCallbackWorker periodicActionFloatWithCallbackWorkerScaled;
        private PeriodicActionFloatWithCallbackWorker periodicActionFloatWithCallbackWorkerUnscaled;
        private ManagedPeriodicActionFloatWithCallbackWorker managedPeriodicActionFloatWithCallbackWorkerScaled;
        private ManagedPeriodicActionFloatWithCallbackWorker managedPeriodicActionFloatWithCallbackWorkerUnscaled;

        private PeriodicActionFloatWorker periodicActionFloatWorkerScaled;
        private PeriodicActionFloatWorker periodicActionFloatWorkerUnscaled;
        private ManagedPeriodicActionFloatWorker managedPeriodicActionFloatWorkerScaled;
        private ManagedPeriodicActionFloatWorker managedPeriodicActionFloatWorkerUnscaled;

        private RepeatActionWorker repeatActionWorkerScaled;
        private RepeatActionWorker repeatActionWorkerUnscaled;
        private ManagedRepeatActionWorker managedRepeatActionWorkerScaled;
        private ManagedRepeatActionWorker managedRepeatActionWorkerUnscaled;

        private ManagedUpdateEnumeratorWorker managedUpdateEnumeratorWorker;

        private UpdateActionFloatWorker updateActionFloatWorkerScaled;
        private UpdateActionFloatWorker updateActionFloatWorkerUnscaled;
        private ManagedUpdateActionFloatWorker managedUpdateActionFloatWorkerScaled;
        private ManagedUpdateActionFloatWorker managedUpdateActionFloatWorkerUnscaled;

        private ManagedUpdateActionTweenWorker managedUpdateActionTweenWorker;

        private UpdateActionWorker updateActionWorker;

        private LateUpdateWorker lateUpdateWorker;
        private EndOfFrameActionWorker endOfFrameActionWorker;
        private ManagedUpdateActionWorker managedUpdateActionWorker;
        private ManagedEndOfFrameActionWorker managedEndOfFrameActionWorker;
        private ManagedLateUpdateWorker managedLateUpdateWorker;

        #endregion

        /// <summary>
        /// Jobs that take no time delta are invoked with 0. The rest get the scaled or unscaled
        /// delta that Update stored before this call.
        /// </summary>
        private void InternalUpdateInvokes()
        {
            conditionalActionWorker.Invoke(0);
            managedConditionalActionWorker.Invoke(0);

            delayedActionWorkerScaled.Invoke(deltaTime);
            delayedActionWorkerUnscaled.Invoke(unscaledDeltaTime);
            managedDelayedActionWorkerScaled.Invoke(deltaTime);
            managedDelayedActionWorkerUnscaled.Invoke(unscaledDeltaTime);

            periodicActionFloatWithCallbackWorkerScaled.Invoke(deltaTime);
            periodicActionFloatWithCallbackWorkerUnscaled.Invoke(unscaledDeltaTime);
            managedPeriodicActionFloatWithCallbackWorkerScaled.Invoke(deltaTime);
            managedPeriodicActionFloatWithCallbackWorkerUnscaled.Invoke(unscaledDeltaTime);

            periodicActionFloatWorkerScaled.Invoke(deltaTime);
            periodicActionFloatWorkerUnscaled.Invoke(unscaledDeltaTime);
            managedPeriodicActionFloatWorkerScaled.Invoke(deltaTime);
            managedPeriodicActionFloatWorkerUnscaled.Invoke(unscaledDeltaTime);

            repeatActionWorkerScaled.Invoke(deltaTime);
            repeatActionWorkerUnscaled.Invoke(unscaledDeltaTime);
            managedRepeatActionWorkerScaled.Invoke(deltaTime);
            managedRepeatActionWorkerUnscaled.Invoke(unscaledDeltaTime);

            managedUpdateEnumeratorWorker.Invoke(0);

            updateActionFloatWorkerScaled.Invoke(deltaTime);
            updateActionFloatWorkerUnscaled.Invoke(unscaledDeltaTime);
            managedUpdateActionFloatWorkerScaled.Invoke(deltaTime);
            managedUpdateActionFloatWorkerUnscaled.Invoke(unscaledDeltaTime);

            managedUpdateActionTweenWorker.Invoke(0);

            updateActionWorker.Invoke(0);

            managedUpdateActionWorker.Invoke(0);
        }

        /// <summary>
        /// Runs the LateUpdate jobs. The one-shot lists run before the repeating ones within this
        /// phase.
        /// </summary>
        private void InternalLateUpdateInvokes()
        {
            lateUpdateOnceWorker.Invoke(0);
            managedLateUpdateOnceWorker.Invoke(0);

            lateUpdateWorker.Invoke(0);
            managedLateUpdateWorker.Invoke(0);
        }

        /// <summary>
        /// Runs the end-of-frame jobs, with the one-shot lists before the repeating ones.
        /// </summary>
        private void InternalEndOfFrameInvokes()
        {
            endOfFrameOnceActionWorker.Invoke(0);
            managedEndOfFrameOnceActionWorker.Invoke(0);

            endOfFrameActionWorker.Invoke(0);
            managedEndOfFrameActionWorker.Invoke(0);
        }

        #region ConditionalAction
        
        /// <summary>
        /// The bool in the attribute matches which workers are created in scaled and unscaled pairs
        /// and which get a single instance.
        /// </summary>
        [CompileClass("ConditionalActionWorker", InvokeTypeEnum.Update, false)]
        private class ConditionalActionJob : ActionJob
        {
            [Generate(-10)] 
            public Func<bool> Condition;

            /// <summary>
            /// Polls the condition on every Update step. The action runs at most once, on the first
            /// step where the condition returns true.
            /// </summary>
            public override void MoveNext(float delta)
            {
                if (!Condition.Invoke())
                    return;

                Job.Invoke();
                Cancel();
            }
        }

        private class ConditionalActionWorker : BaseWorker<ConditionalActionWorker, ConditionalActionJob>
        {
            protected override ConditionalActionJob GetObject => new ConditionalActionJob();

            public void INTERNAL_RegisterAction(Func<bool> condition, Action job)
            {
                var j = GetJob;
                j.Condition = condition;
                j.Job = job;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Func<bool> condition, Action job)
            {
                var j = GetJob;
                j.Condition = condition;
                j.Job = job;
                
                // The token stores the Version read at registration. The job object is pooled and
                // reused, so that version is what ties the token to this particular use.
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static JobCancellationToken CancelableAction(Func<bool> condition, Action endAction)
        {
            return Instance.conditionalActionWorker.INTERNAL_RegisterCancelableAction(condition, endAction);
        }

        #endregion

        #region ManagedConditionalAction

        [CompileClass("ManagedConditionalActionWorker", InvokeTypeEnum.Update, false)]
        private class ManagedConditionalActionJob : ManagedActionJob
        {
            [Generate(-10)] 
            public Func<object, bool> Condition;

            /// <summary>
            /// Both the condition and the action receive Caller, so neither delegate needs to
            /// capture it.
            /// </summary>
            public override void MoveNext(float delta)
            {
                if (!Condition.Invoke(Caller))
                    return;

                Job.Invoke(Caller);
                Cancel();
            }
        }

        private class ManagedConditionalActionWorker : BaseWorker<ManagedConditionalActionWorker, ManagedConditionalActionJob>
        {
            protected override ManagedConditionalActionJob GetObject => new ManagedConditionalActionJob();

            public void INTERNAL_RegisterAction(Func<object, bool> condition, Action<object> job, object caller)
            {
                var j = GetJob;
                j.Condition = condition;
                j.Job = job;
                j.Caller = caller;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Func<object, bool> condition, Action<object> job, object caller)
            {
                var j = GetJob;
                j.Condition = condition;
                j.Job = job;
                j.Caller = caller;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static JobCancellationToken CancelableAction(Func<object, bool> condition, Action<object> endAction, object caller)
        {
            return Instance.managedConditionalActionWorker.INTERNAL_RegisterCancelableAction(condition, endAction, caller);
        }

        #endregion

        #region DelayedAction
        
        [CompileClass("DelayedActionWorker", InvokeTypeEnum.Update, true)]
        private class DelayedActionJob : ActionJob
        {
            [Generate(10)]
            public float Delay;

            protected float currentDelay;

            public override void Reset()
            {
                base.Reset();
                currentDelay = 0;
            }

            /// <summary>
            /// Fires on the first step where the accumulated time exceeds Delay, not merely reaches
            /// it. Example: Delay 1 with 0.25 s steps reaches 1.0 on the fourth step and fires on
            /// the fifth.
            /// </summary>
            public override void MoveNext(float delta)
            {
                // Under scaled time a zero delta, such as when the game is paused, leaves the time
                // accumulated so far unchanged, so the job waits.
                currentDelay += delta;
                
                if (currentDelay <= Delay)
                    return;

                Job.Invoke();
                Cancel();
            }
        }

        private class DelayedActionWorker : BaseWorker<DelayedActionWorker, DelayedActionJob>
        {
            protected override DelayedActionJob GetObject => new DelayedActionJob();

            public void INTERNAL_RegisterAction(Action job, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Delay = delay;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action job, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Delay = delay;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        /// <summary>
        /// unscaled defaults to true, so delays ignore Time.timeScale unless the caller passes
        /// false.
        /// </summary>
        public static void InvokeAction(Action action, float delay, bool unscaled = true)
        {
            if (unscaled)
                Instance.delayedActionWorkerUnscaled.INTERNAL_RegisterAction(action, delay);
            else
                Instance.delayedActionWorkerScaled.INTERNAL_RegisterAction(action, delay);
        }

        public static JobCancellationToken CancelableAction(Action action, float delay, bool unscaled = true)
        {
            if (unscaled)
                return Instance.delayedActionWorkerUnscaled.INTERNAL_RegisterCancelableAction(action, delay);
            
            return Instance.delayedActionWorkerScaled.INTERNAL_RegisterCancelableAction(action, delay);
        }

        #endregion
        
        #region ManagedDelayedAction
        
        [CompileClass("ManagedDelayedActionWorker", InvokeTypeEnum.Update, true)]
        private class ManagedDelayedActionJob : ManagedActionJob
        {
            [Generate(20)]
            public float Delay;

            protected float currentDelay;

            public override void Reset()
            {
                base.Reset();
                currentDelay = 0;
            }

            /// <summary>
            /// Same threshold rule as DelayedActionJob, with Caller passed to the callback.
            /// </summary>
            public override void MoveNext(float delta)
            {
                currentDelay += delta;
                
                if (currentDelay <= Delay)
                    return;

                Job.Invoke(Caller);
                Cancel();
            }
        }

        private class ManagedDelayedActionWorker : BaseWorker<ManagedDelayedActionWorker, ManagedDelayedActionJob>
        {
            protected override ManagedDelayedActionJob GetObject => new ManagedDelayedActionJob();

            public void INTERNAL_RegisterAction(Action<object> job, object caller, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                j.Delay = delay;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<object> job, object caller, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                j.Delay = delay;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static void InvokeAction(Action<object> action, object caller, float delay, bool unscaled = true)
        {
            if (unscaled)
                Instance.managedDelayedActionWorkerUnscaled.INTERNAL_RegisterAction(action, caller, delay);
            else
                Instance.managedDelayedActionWorkerScaled.INTERNAL_RegisterAction(action, caller, delay);
        }

        public static JobCancellationToken CancelableAction(Action<object> action, object caller, float delay, bool unscaled = true)
        {
            if (unscaled)
                return Instance.managedDelayedActionWorkerUnscaled.INTERNAL_RegisterCancelableAction(action, caller, delay);

            return Instance.managedDelayedActionWorkerScaled.INTERNAL_RegisterCancelableAction(action, caller, delay);
        }

        #endregion

        #region LateUpdateOnceAction

        [CompileClass("LateUpdateOnceWorker", InvokeTypeEnum.LateUpdate, false)]
        [CompileClass("EndOfFrameOnceActionWorker", InvokeTypeEnum.EndOfFrame, false)]
        private class FireOnceJob : ActionJob
        {
            /// <summary>
            /// Runs once in the phase of whichever worker holds it, then finishes.
            /// </summary>
            public override void MoveNext(float delta)
            {
                Job.Invoke();
                Cancel();
            }
        }

        private class LateUpdateOnceWorker : BaseWorker<LateUpdateOnceWorker, FireOnceJob>
        {
            protected override FireOnceJob GetObject => new FireOnceJob();

            public void INTERNAL_RegisterAction(Action job)
            {
                var j = GetJob;
                j.Job = job;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action job)
            {
                var j = GetJob;
                j.Job = job;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static JobCancellationToken OnLateUpdateOnce(Action action)
        {
            return Instance.lateUpdateOnceWorker.INTERNAL_RegisterCancelableAction(action);
        }

        #endregion
        
        #region ManagedLateUpdateOnceAction

        [CompileClass("ManagedLateUpdateOnceWorker", InvokeTypeEnum.LateUpdate, false)]
        [CompileClass("ManagedEndOfFrameOnceActionWorker", InvokeTypeEnum.EndOfFrame, false)]
        private class ManagedFireOnceJob : ManagedActionJob
        {
            public override void MoveNext(float delta)
            {
                Job.Invoke(Caller);
                Cancel();
            }
        }

        private class ManagedLateUpdateOnceWorker : BaseWorker<ManagedLateUpdateOnceWorker, ManagedFireOnceJob>
        {
            protected override ManagedFireOnceJob GetObject => new ManagedFireOnceJob();

            public void INTERNAL_RegisterAction(Action<object> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<object> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                
                return new JobCancellationToken(j, j.Version);
            }
        }
        
        public static JobCancellationToken OnLateUpdateOnce(Action<object> action, object caller)
        {
            return Instance.managedLateUpdateOnceWorker.INTERNAL_RegisterCancelableAction(action, caller);
        }

        #endregion

        #region LateUpdateAction
        
        [CompileClass("LateUpdateWorker", InvokeTypeEnum.LateUpdate, false)]
        [CompileClass("EndOfFrameActionWorker", InvokeTypeEnum.EndOfFrame, false)]
        [CompileClass("UpdateActionWorker", InvokeTypeEnum.Update)]
        private class UpdateJob : ActionJob
        {
            /// <summary>
            /// Runs every step until cancelled. The same job type serves the Update, LateUpdate and
            /// end-of-frame workers.
            /// </summary>
            public override void MoveNext(float delta)
            {
                Job.Invoke();
            }
        }

        private class LateUpdateWorker : BaseWorker<LateUpdateWorker, UpdateJob>
        {
            protected override UpdateJob GetObject => new UpdateJob();

            public void INTERNAL_RegisterAction(Action job)
            {
                var j = GetJob;
                j.Job = job;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action job)
            {
                var j = GetJob;
                j.Job = job;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static JobCancellationToken OnLateUpdate(Action action)
        {
            return Instance.lateUpdateWorker.INTERNAL_RegisterCancelableAction(action);
        }
        
        #endregion
        
        #region ManagedLateUpdateAction
        
        [CompileClass("ManagedLateUpdateWorker", InvokeTypeEnum.LateUpdate, false)]
        [CompileClass("ManagedUpdateActionWorker", InvokeTypeEnum.Update)]
        [CompileClass("ManagedEndOfFrameActionWorker", InvokeTypeEnum.EndOfFrame, false)]
        private class ManagedUpdateJob : ManagedActionJob
        {
            public override void MoveNext(float delta)
            {
                Job.Invoke(Caller);
            }
        }

        private class ManagedLateUpdateWorker : BaseWorker<ManagedLateUpdateWorker, ManagedUpdateJob>
        {
            protected override ManagedUpdateJob GetObject => new ManagedUpdateJob();

            public void INTERNAL_RegisterAction(Action<object> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<object> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static JobCancellationToken OnLateUpdate(Action<object> action, object caller)
        {
            return Instance.managedLateUpdateWorker.INTERNAL_RegisterCancelableAction(action, caller);
        }
        
        #endregion

        #region PeriodicActionUnsafe

        [CompileClass("PeriodicActionFloatWithCallbackWorker", InvokeTypeEnum.Update, true)]
        private class PeriodicActionFloatWithCallbackJob : PeriodicActionFloatJob
        {
            [Generate(5)]
            public Action EndJob;

            /// <summary>
            /// Same progress rule as PeriodicActionFloatJob. On completion Job gets 1 first, then
            /// EndJob runs, then the job is cancelled, in that order.
            /// </summary>
            public override void MoveNext(float delta)
            {
                currentDelay += delta;

                if (currentDelay < delay)
                    Job.Invoke(normalizationMultiplier * currentDelay);
                else
                {
                    Job.Invoke(1);
                    EndJob.Invoke();
                    Cancel();
                }
            }
        }

        private class PeriodicActionFloatWithCallbackWorker : BaseWorker<PeriodicActionFloatWithCallbackWorker, PeriodicActionFloatWithCallbackJob>
        {
            protected override PeriodicActionFloatWithCallbackJob GetObject => new PeriodicActionFloatWithCallbackJob();

            public void INTERNAL_RegisterAction(Action<float> job, Action endJob, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.EndJob = endJob;
                j.Delay = delay;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<float> job, Action endJob, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.EndJob = endJob;
                j.Delay = delay;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static void InvokeAction(Action<float> action, Action endAction, float delay, bool unscaled = true)
        {
            if (unscaled)
                Instance.periodicActionFloatWithCallbackWorkerUnscaled.INTERNAL_RegisterAction(action, endAction, delay);
            else
                Instance.periodicActionFloatWithCallbackWorkerScaled.INTERNAL_RegisterAction(action, endAction, delay);
        }

        public static JobCancellationToken CancelableAction(Action<float> action, Action endAction, float delay, bool unscaled = true)
        {
            if (unscaled)
                return Instance.periodicActionFloatWithCallbackWorkerUnscaled.INTERNAL_RegisterCancelableAction(action, endAction, delay);
            
            return Instance.periodicActionFloatWithCallbackWorkerScaled.INTERNAL_RegisterCancelableAction(action, endAction, delay);
        }

        #endregion

        #region ManagedPeriodicActionUnsafe
        
        [CompileClass("ManagedPeriodicActionFloatWithCallbackWorker", InvokeTypeEnum.Update, true)]
        private class ManagedPeriodicActionFloatWithCallbackJob : ManagedPeriodicActionFloatJob
        {
            [Generate(5)]
            public Action<object> EndJob;

            /// <summary>
            /// Same as the unmanaged form. Caller is passed to both the progress callback and the
            /// end callback.
            /// </summary>
            public override void MoveNext(float delta)
            {
                currentDelay += delta;

                if (currentDelay < delay)
                    Job.Invoke(Caller, normalizationMultiplier * currentDelay);
                else
                {
                    Job.Invoke(Caller, 1);
                    EndJob.Invoke(Caller);
                    Cancel();
                }
            }
        }

        private class ManagedPeriodicActionFloatWithCallbackWorker : BaseWorker<ManagedPeriodicActionFloatWithCallbackWorker, ManagedPeriodicActionFloatWithCallbackJob>
        {
            protected override ManagedPeriodicActionFloatWithCallbackJob GetObject => new ManagedPeriodicActionFloatWithCallbackJob();

            public void INTERNAL_RegisterAction(Action<object, float> job, Action<object> endJob, object caller, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.EndJob = endJob;
                j.Caller = caller;
                j.Delay = delay;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(
                Action<object, float> job, 
                Action<object> endJob, 
                object caller, 
                float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.EndJob = endJob;
                j.Caller = caller;
                j.Delay = delay;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static void InvokeAction(Action<object, float> action, Action<object> endAction, object caller, float delay, bool unscaled = true)
        {
            if (unscaled)
                Instance.managedPeriodicActionFloatWithCallbackWorkerUnscaled.INTERNAL_RegisterAction(action, endAction, caller, delay);
            else
                Instance.managedPeriodicActionFloatWithCallbackWorkerScaled.INTERNAL_RegisterAction(action, endAction, caller, delay);
        }

        public static JobCancellationToken CancelableAction(Action<object, float> action, Action<object> endAction, object caller, float delay, bool unscaled = true)
        {
            if (unscaled)
                return Instance.managedPeriodicActionFloatWithCallbackWorkerUnscaled.INTERNAL_RegisterCancelableAction(action, endAction, caller, delay);
            
            return Instance.managedPeriodicActionFloatWithCallbackWorkerScaled.INTERNAL_RegisterCancelableAction(action, endAction, caller, delay);
        }

        #endregion
        
        #region PeriodicAction

        [CompileClass("PeriodicActionFloatWorker", InvokeTypeEnum.Update, true)]
        private class PeriodicActionFloatJob : ActionFloatJob
        {
            /// <summary>
            /// The setter stores the reciprocal, so each step multiplies instead of divides.
            /// Example: Delay 2 gives a multiplier of 0.5, and after 1.5 s the progress is 0.75.
            /// </summary>
            [Generate(10)]
            public float Delay
            {
                set
                {
                    delay = value;
                    normalizationMultiplier = 1 / value;
                }
            }

            protected float currentDelay;
            protected float delay;
            protected float normalizationMultiplier;

            public override void Reset()
            {
                base.Reset();
                currentDelay = 0;
            }

            /// <summary>
            /// Reports progress as currentDelay / delay while below the duration. Example: Delay 2
            /// with 0.5 s steps calls Job with 0.25, 0.5 and 0.75, then 1 at 2.0, and finishes.
            /// </summary>
            public override void MoveNext(float delta)
            {
                currentDelay += delta;
                
                // Strict less-than, so the step that reaches the duration exactly goes to the
                // final branch and reports 1.
                if (currentDelay < delay)
                    Job.Invoke(normalizationMultiplier * currentDelay);
                else
                {
                    // The final call always receives exactly 1, even if the last delta overshot
                    // the duration.
                    Job.Invoke(1);
                    Cancel();
                }
            }
        }

        private class PeriodicActionFloatWorker : BaseWorker<PeriodicActionFloatWorker, PeriodicActionFloatJob>
        {
            protected override PeriodicActionFloatJob GetObject => new PeriodicActionFloatJob();

            public void INTERNAL_RegisterAction(Action<float> job, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Delay = delay;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<float> job, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Delay = delay;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        /// <summary>
        /// startValue is accepted but not forwarded, so progress always starts from 0.
        /// </summary>
        public static void InvokeAction(Action<float> action, float delay, bool unscaled = true, float startValue = 0f)
        {
            if (unscaled)
                Instance.periodicActionFloatWorkerUnscaled.INTERNAL_RegisterAction(action, delay);
            else
                Instance.periodicActionFloatWorkerScaled.INTERNAL_RegisterAction(action, delay);
        }

        public static JobCancellationToken CancelableAction(Action<float> action, float delay, bool unscaled = true)
        {
            if (unscaled)
                return Instance.periodicActionFloatWorkerUnscaled.INTERNAL_RegisterCancelableAction(action, delay);

            return Instance.periodicActionFloatWorkerScaled.INTERNAL_RegisterCancelableAction(action, delay);
        }

        #endregion
        
        #region ManagedPeriodicAction

        [CompileClass("ManagedPeriodicActionFloatWorker", InvokeTypeEnum.Update, true)]
        private class ManagedPeriodicActionFloatJob : ManagedActionFloatJob
        {
            [Generate(20)]
            public float Delay
            {
                set
                {
                    delay = value;
                    normalizationMultiplier = 1 / value;
                }
            }

            protected float currentDelay;
            protected float delay;
            protected float normalizationMultiplier;

            public override void Reset()
            {
                base.Reset();
                currentDelay = 0;
            }

            /// <summary>
            /// Progress goes from 0 to 1 with the same multiplier rule, with Caller passed through
            /// to each call.
            /// </summary>
            public override void MoveNext(float delta)
            {
                currentDelay += delta;

                if (currentDelay < delay)
                    Job.Invoke(Caller, normalizationMultiplier * currentDelay);
                else
                {
                    Job.Invoke(Caller, 1);
                    Cancel();
                }
            }
        }

        private class ManagedPeriodicActionFloatWorker : BaseWorker<ManagedPeriodicActionFloatWorker, ManagedPeriodicActionFloatJob>
        {
            protected override ManagedPeriodicActionFloatJob GetObject => new ManagedPeriodicActionFloatJob();

            public void INTERNAL_RegisterAction(Action<object, float> job, object caller, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                j.Delay = delay;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<object, float> job, object caller, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                j.Delay = delay;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static void InvokeAction(Action<object, float> action, object caller, float delay, bool unscaled = true)
        {
            if (unscaled)
                Instance.managedPeriodicActionFloatWorkerUnscaled.INTERNAL_RegisterAction(action, caller, delay);
            else
                Instance.managedPeriodicActionFloatWorkerScaled.INTERNAL_RegisterAction(action, caller, delay);
        }

        public static JobCancellationToken CancelableAction(Action<object, float> action, object caller, float delay, bool unscaled = true)
        {
            if (unscaled)
                return Instance.managedPeriodicActionFloatWorkerUnscaled.INTERNAL_RegisterCancelableAction(action, caller, delay);

            return Instance.managedPeriodicActionFloatWorkerScaled.INTERNAL_RegisterCancelableAction(action, caller, delay);
        }

        #endregion
        
        #region InvokeRepeatAction
        
        [CompileClass("RepeatActionWorker", InvokeTypeEnum.Update, true)]
        private class RepeatActionJob : DelayedActionJob
        {
            /// <summary>
            /// Repeats with the same strict threshold as DelayedActionJob and never finishes on its
            /// own. Only a token can end it.
            /// </summary>
            public override void MoveNext(float delta)
            {
                currentDelay += delta;
                
                if (currentDelay <= Delay)
                    return;

                Job.Invoke();
                // Resetting to zero drops any overshoot. Example: Delay 1 with 0.3 s steps fires
                // at 1.2 s accumulated each cycle, not every 1.0 s.
                currentDelay = 0;
            }
        }

        private class RepeatActionWorker : BaseWorker<RepeatActionWorker, RepeatActionJob>
        {
            protected override RepeatActionJob GetObject => new RepeatActionJob();

            public void INTERNAL_RegisterAction(Action job, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Delay = delay;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action job, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Delay = delay;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static void InvokeRepeatAction(Action action, float delay, bool unscaled = true)
        {
            if (unscaled)
                Instance.repeatActionWorkerUnscaled.INTERNAL_RegisterAction(action, delay);
            else
                Instance.repeatActionWorkerScaled.INTERNAL_RegisterAction(action, delay);
        }

        public static JobCancellationToken CancelableRepeatAction(Action action, float delay, bool unscaled = true)
        {
            if (unscaled)
                return Instance.repeatActionWorkerUnscaled.INTERNAL_RegisterCancelableAction(action, delay);
            
            return Instance.repeatActionWorkerScaled.INTERNAL_RegisterCancelableAction(action, delay);
        }

        #endregion
        
        #region ManagedInvokeRepeatAction
        
        [CompileClass("ManagedRepeatActionWorker", InvokeTypeEnum.Update, true)]
        private class ManagedRepeatActionJob : ManagedDelayedActionJob
        {
            /// <summary>
            /// Repeating form of the managed delay, with Caller passed on every call. Overshoot is
            /// dropped the same way.
            /// </summary>
            public override void MoveNext(float delta)
            {
                currentDelay += delta;
                
                if (currentDelay <= Delay)
                    return;

                Job.Invoke(Caller);
                currentDelay = 0;
            }
        }

        private class ManagedRepeatActionWorker : BaseWorker<ManagedRepeatActionWorker, ManagedRepeatActionJob>
        {
            protected override ManagedRepeatActionJob GetObject => new ManagedRepeatActionJob();

            public void INTERNAL_RegisterAction(Action<object> job, object caller, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                j.Delay = delay;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<object> job, object caller, float delay)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                j.Delay = delay;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static void InvokeRepeatAction(Action<object> action, object caller, float delay, bool unscaled = true)
        {
            if (unscaled)
                Instance.managedRepeatActionWorkerUnscaled.INTERNAL_RegisterAction(action, caller, delay);
            else
                Instance.managedRepeatActionWorkerScaled.INTERNAL_RegisterAction(action, caller, delay);
        }

        public static JobCancellationToken CancelableRepeatAction(Action<object> action, object caller, float delay, bool unscaled = true)
        {
            if (unscaled)
                return Instance.managedRepeatActionWorkerUnscaled.INTERNAL_RegisterCancelableAction(action, caller, delay);
            
            return Instance.managedRepeatActionWorkerScaled.INTERNAL_RegisterCancelableAction(action, caller, delay);
        }

        #endregion

        #region StartAction

        [CompileClass("ManagedUpdateEnumeratorWorker", InvokeTypeEnum.Update, false)]
        private class ManagedUpdateEnumeratorJob : ManagedEnumeratorJob
        {
            /// <summary>
            /// Advances the enumerator once per Update. Current is never read, so yielded values
            /// are ignored and each yield waits exactly one step.
            /// </summary>
            public override void MoveNext(float delta)
            {
                if (!Job.MoveNext())
                    Cancel();
            }
        }

        private class ManagedUpdateEnumeratorWorker : BaseWorker<ManagedUpdateEnumeratorWorker, ManagedUpdateEnumeratorJob>
        {
            protected override ManagedUpdateEnumeratorJob GetObject => new ManagedUpdateEnumeratorJob();

            public void INTERNAL_RegisterAction(IEnumerator job)
            {
                var j = GetJob;
                j.Job = job;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(IEnumerator job)
            {
                var j = GetJob;
                j.Job = job;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        /// <summary>
        /// Returns a token. The enumerator is stepped once per Update, not by the engine's
        /// coroutine scheduler.
        /// </summary>
        public static JobCancellationToken Start(IEnumerator enumerator)
        {
            return Instance.managedUpdateEnumeratorWorker.INTERNAL_RegisterCancelableAction(enumerator);
        }

        #endregion

        #region UpdateAction
        
        [CompileClass("UpdateActionFloatWorker", InvokeTypeEnum.Update, true)]
        private class UpdateFloatJob : ActionFloatJob
        {
            /// <summary>
            /// Passes the frame delta from the worker's time source: scaled or unscaled, depending
            /// on which worker holds the job.
            /// </summary>
            public override void MoveNext(float delta)
            {
                Job.Invoke(delta);
            }
        }

        private class UpdateActionFloatWorker : BaseWorker<UpdateActionFloatWorker, UpdateFloatJob>
        {
            protected override UpdateFloatJob GetObject => new UpdateFloatJob();

            public void INTERNAL_RegisterAction(Action<float> job)
            {
                var j = GetJob;
                j.Job = job;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<float> job)
            {
                var j = GetJob;
                j.Job = job;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        /// <summary>
        /// The float passed to the action is the frame delta, unscaled by default.
        /// </summary>
        public static JobCancellationToken OnUpdate(Action<float> action, bool unscaled = true)
        {
            if (unscaled)
                return Instance.updateActionFloatWorkerUnscaled.INTERNAL_RegisterCancelableAction(action);
            
            return Instance.updateActionFloatWorkerScaled.INTERNAL_RegisterCancelableAction(action);
        }

        #endregion
        
        #region ManagedUpdateAction
        
        [CompileClass("ManagedUpdateActionFloatWorker", InvokeTypeEnum.Update, true)]
        private class ManagedUpdateFloatJob : ManagedActionFloatJob
        {
            public override void MoveNext(float delta)
            {
                Job.Invoke(Caller, delta);
            }
        }

        private class ManagedUpdateActionFloatWorker : BaseWorker<ManagedUpdateActionFloatWorker, ManagedUpdateFloatJob>
        {
            protected override ManagedUpdateFloatJob GetObject => new ManagedUpdateFloatJob();

            public void INTERNAL_RegisterAction(Action<object, float> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<object, float> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static JobCancellationToken OnUpdate(Action<object, float> action, object caller, bool unscaled = true)
        {
            if (unscaled)
                return Instance.managedUpdateActionFloatWorkerUnscaled.INTERNAL_RegisterCancelableAction(action, caller);
            
            return Instance.managedUpdateActionFloatWorkerScaled.INTERNAL_RegisterCancelableAction(action, caller);
        }

        #endregion
        
        #region UpdateActionTaweenRunner
        
        [CompileClass("ManagedUpdateActionTweenWorker", InvokeTypeEnum.Update, false)]
        private class ManagedUpdateTweenJob : ManagedActionTweenJob
        {
            /// <summary>
            /// Receives no delta. The tween runner is handed back as Caller.
            /// </summary>
            public override void MoveNext(float delta)
            {
                Job.Invoke(Caller);
            }
        }

        private class ManagedUpdateActionTweenWorker : BaseWorker<ManagedUpdateActionTweenWorker, ManagedUpdateTweenJob>
        {
            protected override ManagedUpdateTweenJob GetObject => new ManagedUpdateTweenJob();

            public void INTERNAL_RegisterAction(Action<ActionTweenRunner> job, ActionTweenRunner caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<ActionTweenRunner> job, ActionTweenRunner caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static JobCancellationToken OnUpdate(Action<ActionTweenRunner> action, ActionTweenRunner caller)
        {
            return Instance.managedUpdateActionTweenWorker.INTERNAL_RegisterCancelableAction(action, caller);
        }

        #endregion
        
        #region UpdateOnceAction

        private class UpdateActionWorker : BaseWorker<UpdateActionWorker, UpdateJob>
        {
            protected override UpdateJob GetObject => new UpdateJob();

            public void INTERNAL_RegisterAction(Action job)
            {
                var j = GetJob;
                j.Job = job;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action job)
            {
                var j = GetJob;
                j.Job = job;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static JobCancellationToken OnUpdate(Action action)
        {
            return Instance.updateActionWorker.INTERNAL_RegisterCancelableAction(action);
        }

        #endregion

        #region ManagedUpdateOnceAction

        private class ManagedUpdateActionWorker : BaseWorker<ManagedUpdateActionWorker, ManagedUpdateJob>
        {
            protected override ManagedUpdateJob GetObject => new ManagedUpdateJob();

            public void INTERNAL_RegisterAction(Action<object> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<object> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
                
                return new JobCancellationToken(j, j.Version);
            }
        }

        public static JobCancellationToken OnUpdate(Action<object> action, object caller)
        {
            return Instance.managedUpdateActionWorker.INTERNAL_RegisterCancelableAction(action, caller);
        }

        #endregion

        #region EndOfFrameAction
        
        private class EndOfFrameOnceActionWorker : BaseWorker<EndOfFrameOnceActionWorker, FireOnceJob>
        {
            protected override FireOnceJob GetObject => new FireOnceJob();

            public void INTERNAL_RegisterAction(Action job)
            {
                var j = GetJob;
                j.Job = job;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action job)
            {
                var j = GetJob;
                j.Job = job;

                return new JobCancellationToken(j, j.Version);
            }
        }

        private class EndOfFrameActionWorker : BaseWorker<EndOfFrameActionWorker, UpdateJob>
        {
            protected override UpdateJob GetObject => new UpdateJob();

            public void INTERNAL_RegisterAction(Action job)
            {
                var j = GetJob;
                j.Job = job;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action job)
            {
                var j = GetJob;
                j.Job = job;

                return new JobCancellationToken(j, j.Version);
            }
        }
        
        #endregion

        #region ManagedActionEndOfFrame
        
        private class ManagedEndOfFrameOnceActionWorker : BaseWorker<ManagedEndOfFrameOnceActionWorker, ManagedFireOnceJob>
        {
            protected override ManagedFireOnceJob GetObject => new ManagedFireOnceJob();

            public void INTERNAL_RegisterAction(Action<object> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<object> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;

                return new JobCancellationToken(j, j.Version);
            }
        }

        private class ManagedEndOfFrameActionWorker : BaseWorker<ManagedEndOfFrameActionWorker, ManagedUpdateJob>
        {
            protected override ManagedUpdateJob GetObject => new ManagedUpdateJob();

            public void INTERNAL_RegisterAction(Action<object> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;
            }

            public JobCancellationToken INTERNAL_RegisterCancelableAction(Action<object> job, object caller)
            {
                var j = GetJob;
                j.Job = job;
                j.Caller = caller;

                return new JobCancellationToken(j, j.Version);
            }
        }
        
        #endregion
        
        #endregion

        #region LIFE CYCLE

        private const string GAME_OBJECT_NAME = "ActionManager";
        private static ActionManager Instance;

        /// <summary>
        /// Runs before the first scene loads, so Instance is set before any scene script can call
        /// the static API.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Initialize()
        {
            var gameObject = new GameObject(GAME_OBJECT_NAME);

            // AddComponent runs Awake at once, so the workers exist by the time Initialize
            // returns.
            Instance = gameObject.AddComponent<ActionManager>();
            // Keeps the manager and its scheduled jobs alive across scene loads.
            DontDestroyOnLoad(gameObject);

            Debug.Log("Initializing ActionManager");
        }

        /// <summary>
        /// Workers are created here rather than in field initializers. Every static entry point
        /// dereferences them through Instance.
        /// </summary>
        public void Awake()
        {
            RegisterInternalInvokers();
        }

        public static void DestroyInstance()
        {
            Destroy(Instance);
        }

        private float deltaTime;
        private float unscaledDeltaTime;
        private static int frameCount;

        /// <summary>
        /// Frame count and both deltas are cached before any job runs, so every worker in this
        /// Update sees the same values.
        /// </summary>
        public void Update()
        {
            frameCount = Time.frameCount;
            deltaTime = Time.deltaTime;
            unscaledDeltaTime = Time.unscaledDeltaTime;
            InternalUpdateInvokes();
        }

        public void LateUpdate()
        {
            InternalLateUpdateInvokes();
        }

        /// <summary>
        /// Loops for the life of the coroutine, calling the end-of-frame workers after each frame
        /// has finished rendering.
        /// </summary>
        private IEnumerator ActionManagerWaitForEndOfFrame()
        {
            while (true)
            {
                yield return WaitForEndOfFrame;
                InternalEndOfFrameInvokes();
            }
        }

        #endregion
    }
}
