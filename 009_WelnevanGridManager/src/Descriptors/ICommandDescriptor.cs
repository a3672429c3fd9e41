/*
 * Exposes one flag telling whether a command descriptor is valid.
 */
using Welnevan.AppFwExt;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Descriptors {
	public interface ICommandDescriptor {
		bool IsValid { get; }
	}

}
