/*
 * Records presentation commands in memory instead of drawing them. Each EndCommit closes the
 * current batch, and Flush replays every batch onto another adapter, each inside its own
 * BeginCommit/EndCommit pair. Flush leaves the recorded batches in place. Canvas and MeasureString
 * are unsupported and throw.
 */
using System;
using System.Collections.Generic;
using Welnevan.MathF.LinearAlgebra;
using System.Threading.Tasks;

namespace Welnevan.VisualModeler3.Presentation {
	public class PresentationCommandBuffer: IPresentationAdapter {
		readonly List<List<PresentationCommand>> _batchCommands=new List<List<PresentationCommand>>();
		List<PresentationCommand> _batchCommand;
		List<PresentationCommand> BatchCommand {
			get {
				// The list is created lazily, so an EndCommit with no Execute still records an
				// empty batch.
				if(_batchCommand==null) {
					_batchCommand=new List<PresentationCommand>();
				}
				return _batchCommand;
			}
		}

		/// <summary>
		/// This does nothing, because a batch begins with the first Execute after an EndCommit.
		/// </summary>
		public void BeginCommit() {
		}
		public Task BeginCommitAsync() {
			return TaskUtils.CompletedTask;
		}
		public TextureCache TextureCache { get; }
		public void Execute(PresentationCommand command) {
			BatchCommand.Add(command);
		}
		public Vect2F MeasureString(string text,string fontId) {
			throw new NotSupportedException();
		}
		public ICameraCanvas Canvas {
			get {
				throw new NotSupportedException();
			}
		}
		public void EndCommit() {
			_batchCommands.Add(BatchCommand);
			// Clearing the reference makes the next Execute start a new list instead of adding to
			// the batch just stored.
			_batchCommand=null;
		}
		public Task EndCommitAsync() {
			EndCommit();
			return TaskUtils.CompletedTask;
		}

		public void Flush(IPresentationAdapter target) {
			foreach(List<PresentationCommand> batchCommand in _batchCommands) {
				target.BeginCommit();
				foreach(PresentationCommand command in batchCommand) {
					target.Execute(command);
				}
				target.EndCommit();
			}
		}

	}
}
