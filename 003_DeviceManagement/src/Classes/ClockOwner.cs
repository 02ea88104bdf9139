/*
 * Tracks, in one process-wide static dictionary, which owner holds each numbered clock, so callers
 * can claim and release clocks without taking one held by another owner. An entry is created on a
 * clock's first claim and is never removed; releasing it only sets the owner back to None, which
 * later claims treat as free.
 */
using System.Collections.Generic;
using DeviceManagement.Enumes;
namespace DeviceManagement.Classes
{
    class ClockOwner
    {
        public string ClockName { set; get; }
        public OwnerType Owner { set; get; }
    }

    public static class ClockOwnerList
    {
        private static Dictionary<int, ClockOwner> _clockOwners = new Dictionary<int, ClockOwner>();

        public static bool SetClock(int clockId, OwnerType owner)
        {
            if (_clockOwners.ContainsKey(clockId))
            {
                // A claim succeeds when the clock is free or already held by the same owner, so
                // repeated claims by one owner return true; for example, a clock held by A and
                // claimed by B returns false.
                if (_clockOwners[clockId].Owner == OwnerType.None || 
                    _clockOwners[clockId].Owner == owner)
                {
                    _clockOwners[clockId].Owner = owner;
                    return true;
                }
                else
                    return false;
            }
            else
            {
                var clo = new ClockOwner { ClockName = clockId.ToString(), Owner = owner };
                _clockOwners.Add(clockId, clo);
                return true;
            }
        }

        public static bool ResetClock(int clockId)
        {
            if (_clockOwners.ContainsKey(clockId))
            {
                _clockOwners[clockId].Owner = OwnerType.None;
            }
            // Returns true even for an id that was never claimed.
            return true;
        }

        public static void ResetAll()
        {
            foreach (var item in _clockOwners)
            {
                item.Value.Owner = OwnerType.None;
            }
        }
        public static void ResetAll(OwnerType owner)
        {
            foreach (var item in _clockOwners)
            {
                if (item.Value.Owner == owner)
                    item.Value.Owner = OwnerType.None;
            }
        }

        public static bool ClockIsBusy(int clockId)
        {
            return _clockOwners.ContainsKey(clockId) && (_clockOwners[clockId].Owner != OwnerType.None);

        }
    }
}
