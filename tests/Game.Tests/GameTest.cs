using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts from an empty world and fresh PlayerPrefs.</summary>
	public abstract class GameTest : IDisposable
	{
		protected GameTest()
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-persistent"));
			Host.Echo = false;
			Host.Reset();
		}

		public virtual void Dispose()
		{
			Host.Reset();
		}
	}
}
