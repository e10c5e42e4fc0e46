using System;
using System.Reflection;
using System.Threading;
using SpecialServices;
using Xunit;

namespace DuplicateRemover.Tests
{
	public class SingleProgramInstanceTests
	{
		[Fact]
		public void AnInstanceIsFinalizedOnAThreadThatDoesNotOwnItsMutex()
		{
			SingleProgramInstance instance = new SingleProgramInstance("Tests");
			Assert.True(instance.IsSingleInstance);

			// As the finalizer thread runs it. The test host, unlike the program, ignores a fault
			// on the finalizer thread itself, so the finalizer is called on a thread of the test's.
			Exception fault = null;
			Thread finalizer = new Thread(() => fault = Record.Exception(() =>
				typeof(SingleProgramInstance).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(instance, null)));
			finalizer.Start();
			finalizer.Join();
			Assert.Null(fault);
		}
	}
}
