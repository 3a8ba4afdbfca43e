using UnityEngine;
using System;
using RalroRo;
using RalroRo.Helpers;
using RalroRo.Extensions;

namespace ActionManagment
{
	/// <summary>
	/// Pooled job; every Reset bumps Version, which makes tokens issued for the earlier use stop
	/// counting as running.
	/// </summary>
	public class BaseJob : AbstractJob
    {
		public bool Active;

		public int Version;

		public IJobFinish worker;

		public int Frame;

		public sealed override int CurrentVersion
		{
			get { return Version; }
		}

		public virtual void Reset()
		{
			Version++;
			Active = true;
			Frame = Time.frameCount;
		}

		/// <summary>
		/// worker must be set before Cancel is called.
		/// </summary>
		public override void Cancel()
		{
			if (!Active)
				return;
			Version++;
			Active = false;
			worker.OnJobFinish();
		}


	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class CompileClassAttribute : Attribute
	{
		public CompileClassAttribute(string workerName, InvokeTypeEnum invokeType)
		{
			WorkerName = workerName;
			InvokeType = invokeType;
		}

		public CompileClassAttribute(string workerName, InvokeTypeEnum invokeType, bool usesDeltaTime)
		{
			WorkerName = workerName;
			InvokeType = invokeType;
			UsesTime = usesDeltaTime;
		}

		public bool UsesTime = false;
		public string WorkerName;
		public InvokeTypeEnum InvokeType;
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class GenerateAttribute : Attribute
	{
		public int Order = 0;

		public GenerateAttribute(int order)
		{
			Order = order;
		}
	}

	/// <summary>
	/// Refers to one use of a job. It goes stale once the job is reset for another use, so
	/// cancelling a stale token never touches the new work.
	/// </summary>
	public struct JobCancellationToken
	{
		int cancellationVersion;

		AbstractJob runningJob;

		public JobCancellationToken(AbstractJob job, int version)
		{
			runningJob = job;
			cancellationVersion = version;
		}

		public bool isRunning
		{
			get { return runningJob != null && cancellationVersion == runningJob.CurrentVersion; }
		}

		public void Cancel()
		{
			if (isRunning)
			{
				runningJob.Cancel();
				// The reference is dropped so that later Cancel calls do nothing.
				runningJob = null;
			}
		}
	}
}
