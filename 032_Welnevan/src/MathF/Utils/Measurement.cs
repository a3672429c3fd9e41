/*
 * Three disposable scopes that log when an operation starts and, on Dispose, report what it cost:
 * elapsed Stopwatch time, the change in managed heap size after forced garbage collections, or
 * both. Each writes through its own MessageHandler delegate, Console.WriteLine unless another is
 * given, and is meant for a using block so that Dispose closes the measurement.
 */
using System;
using System.Diagnostics;

namespace Welnevan.MathF.Utils
{
	public class MeasureTime : IDisposable
	{
		Stopwatch _stopwatch = new Stopwatch();
		MessageHandler Msg;
		string _operationName;
		public MeasureTime(string operationName) : this(operationName, Console.WriteLine) { }
		public long ElapsedMilliseconds {
			get { return _stopwatch.ElapsedMilliseconds; }
		}
		public MeasureTime(string operationName, MessageHandler messageHandler)
		{
			Msg = messageHandler;
			// The start message is sent before the stopwatch starts, so the handler's own output
			// time is not counted.
			Msg("{0} ...", operationName);
			_stopwatch.Start();
			_operationName = operationName;
		}
		public void Dispose()
		{
			_stopwatch.Stop();
			Msg("\t{0} completed in {1} ms", _operationName, _stopwatch.ElapsedMilliseconds);
		}

		public delegate void MessageHandler(string msg, params object[] args);
	}
	public class MeasureMemory : IDisposable
	{
		private MessageHandler Msg;
		private readonly long _totalStartBytes;
		private readonly string _operationName;
		public double MemoryChangeMB { get; private set; }
		public MeasureMemory(string operationName) : this(operationName, Console.WriteLine) { }
		protected MeasureMemory(string operationName, MessageHandler messageHandler)
		{
			_operationName = operationName;
			Msg = messageHandler;
			Msg("{0} ...", operationName);
			// Force garbage collection to ensure consistent memory state
			_totalStartBytes = GC.GetTotalMemory(true);
		}
		public void Dispose()
		{
			// Force garbage collection before calculating change
			var totalEndBytes = GC.GetTotalMemory(true);
			// Example: a growth of 3,145,728 bytes gives 3.0; the value is negative when the heap
			// ended smaller than it began.
			MemoryChangeMB = (totalEndBytes - _totalStartBytes) / 1024.0 / 1024.0;

			// The three format sections print a sign for positive and negative values and 0 when
			// the value rounds to zero at four decimals, so 0.00001 prints as 0 and 0.5 as +.5.
			Msg("{0} completed. Memory change: {1:+##.####;-##.####;0} MB ",  _operationName, MemoryChangeMB);
		}

		public delegate void MessageHandler(string msg, params object[] args);
	}

	public class Measure : IDisposable
	{
		private readonly Stopwatch _stopwatch = new Stopwatch();
		private MessageHandler Msg;
		private readonly long _totalStartBytes;
		private readonly string _operationName;
		public double MemoryChangeMB { get; private set; }
		public long ElapsedMilliseconds {
			get { return _stopwatch.ElapsedMilliseconds; }
		}
		public Measure(string operationName) : this(operationName, Console.WriteLine) { }
		/// <summary>
		/// The heap baseline is taken before the stopwatch starts, and Dispose stops the stopwatch
		/// before the final collection, so neither forced collection falls inside the measured
		/// time.
		/// </summary>
		public Measure(string operationName, MessageHandler messageHandler)
		{
			// Force garbage collection to ensure consistent memory state
			_totalStartBytes = GC.GetTotalMemory(true);

			Msg = messageHandler;
			Msg("{0} ...", operationName);
			_stopwatch.Start();
			_operationName = operationName;
		}
		public void Dispose()
		{
			_stopwatch.Stop();

			// Force garbage collection before calculating change
			var totalEndBytes = GC.GetTotalMemory(true);
			MemoryChangeMB = (totalEndBytes - _totalStartBytes) / 1024.0 / 1024.0;

			// The log shows kilobytes while MemoryChangeMB keeps the same change in megabytes; a
			// 512 KB growth logs as +512 and stores 0.5.
			var memoryKB = (totalEndBytes - _totalStartBytes) / 1024.0;
			Msg("\t{0} completed in {1} ms. Memory change: {2:+##.####;-##.####;0} KB",  _operationName, _stopwatch.ElapsedMilliseconds, memoryKB);
		}

		public delegate void MessageHandler(string msg, params object[] args);
	}
}
