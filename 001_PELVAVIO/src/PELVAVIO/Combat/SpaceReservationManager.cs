/*
 * Keeps named circular reservations of space so that no two claimed spots overlap. Each
 * SpaceReservation is a centre plus a size used as a radius. The manager stores them by string
 * key, and Reserve adds a new one only when IsReserved finds no overlap with any existing entry.
 * Free and FreeAllReservations release entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat
{
    public class SpaceReservation
    {
        private Vector3 m_position;
        private float m_size;

        public SpaceReservation(Vector3 position, float size)
        {
            m_position = position;
            m_size = size;
        }

        public Vector3 Position
        {
            get { return m_position;  }
        }

        public float Size
        {
            get { return m_size;  }
        }

        /// <summary>
        /// Two reservations overlap when the distance between centres is strictly below the sum of
        /// their sizes. For example, centres 3 apart with sizes 1 and 2 only touch and do not count
        /// as overlapping. The distance is full 3D, so Y counts too.
        /// </summary>
        public bool Overlaps(Vector3 otherPosition, float otherSize)
        {
            return (otherPosition - Position).magnitude < (otherSize + Size);
        }

        public bool Overlaps(SpaceReservation reservation)
        {
            return Overlaps(reservation.Position, reservation.Size);
        }
    }

    public class SpaceReservationManager
    {
        private Dictionary<string, SpaceReservation> m_reservations = new Dictionary<string, SpaceReservation>();

        public SpaceReservationManager()
        {
            m_reservations = new Dictionary<string, SpaceReservation>();
        }

        /// <summary>
        /// Returns a new list, so callers can iterate it while reservations change.
        /// </summary>
        public List<SpaceReservation> GetReservations()
        {
            return new List<SpaceReservation>(m_reservations.Values);
        }

        public bool IsReserved(Vector3 position, float size)
        {
            foreach (SpaceReservation reservation in m_reservations.Values)
            {
                if (reservation.Overlaps(position, size))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when the space is taken. If the space is free but the key already exists,
        /// Dictionary.Add throws.
        /// </summary>
        public bool Reserve(string key, Vector3 position, float size)
        {
            if (IsReserved(position, size))
                return false;
            m_reservations.Add(key, new SpaceReservation(position, size));
            return true;
        }

        /// <summary>
        /// A key that is not stored is ignored.
        /// </summary>
        public void Free(string key)
        {
            if (!m_reservations.ContainsKey(key))
                return;
            m_reservations.Remove(key);
        }

        public void FreeAllReservations()
        {
            m_reservations.Clear();
        }
    }
}
