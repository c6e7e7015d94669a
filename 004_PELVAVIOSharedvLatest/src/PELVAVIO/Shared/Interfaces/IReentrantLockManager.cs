/*
 * Contract to check, add and remove global locks, each named by a string key.
 */
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.Interfaces
{
	public interface IReentrantLockManager
	{
		bool HasGlobalLock(string key);
		void AddGlobalLock(string key);
		void RemoveGlobalLock(string key);
	}
}
