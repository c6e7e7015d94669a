using UnityEngine;
using System.Linq;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// Leaves a trail of stretched collider segments and visual segments behind a moving prop,
    /// starting a new segment at each reflection.
    /// </summary>
    public class ArenaPropTrail : MonoBehaviour
    {
        /// <summary>
        /// Tiled stretches each visual tile up to its length then adds another; TiledNoStretch
        /// places fixed tiles by distance; Stretched stretches one visual per collider segment.
        /// </summary>
        public enum ArenaPropTrailVisualization
        {
            Tiled,
            TiledNoStretch,
            Stretched
        }

        private ArenaPropTrailVisualization visualization = ArenaPropTrailVisualization.TiledNoStretch;
        private float m_segmentVisualLengthScale = 1f;

        private ArenaProp m_prop;
        private Transform m_target;
        private IMovementInformer m_movement;

        private bool m_finishOnStop;

        private GameObject m_segmentColliderPrefab;
        private float m_segmentColliderLength;

        private GameObject m_segmentVisualPrefab;
        private float m_segmentVisualLength;


        private ColliderPiece m_lastSegment;
        private Transform m_lastVisualSegment;

        public bool TrailFinished
        {
            get;
            set;
        }

        public void Init(Transform target, IMovementInformer movement, ArenaProp prop)
        {
            m_prop = prop;

            m_target = target;
            m_movement = movement;

            // optional behaviour extension
            m_finishOnStop = m_prop.BalancingData.Parameters.ContainsKey("FinishOnStop")
                && !m_prop.BalancingData.Parameters["FinishOnStop"].Equals("false");

            string assetId;
            if (!m_prop.BalancingData.Parameters.TryGetValue("ColliderPrefab", out assetId))
                assetId = string.Empty;

            // Without a collider prefab the trail cannot work, and the component has been
            // disabled.
            if (!LoadColliderPrefab(assetId))
                return;

            if (!m_prop.BalancingData.Parameters.TryGetValue("VisualPrefab", out assetId))
                assetId = string.Empty;
            
            LoadVisualPrefab(assetId);

            if (!m_prop.BalancingData.Parameters.TryGetValue("Visualization", out assetId))
                assetId = ArenaPropTrailVisualization.Stretched.ToString();

            visualization = ArenaPropTrailVisualization.Stretched;
            if (!string.IsNullOrEmpty(assetId))
            {
                string[] names = System.Enum.GetNames(typeof(ArenaPropTrailVisualization));
                for (int n = 0; n < names.Length; ++n)
                {
                    if (names[n] == assetId)
                    {
                        // Casting the index relies on the enum values being 0, 1, 2 in declaration
                        // order.
                        visualization = (ArenaPropTrailVisualization)n;
                    }
                }
            }

            // An explicit length overrides the length measured from the visual prefab's mesh.
            if (!m_prop.BalancingData.Parameters.TryGetValue("VisualPrefabLength", out assetId)
                || !float.TryParse(assetId, out m_segmentVisualLength))
            {
                m_segmentVisualLength = m_segmentVisualPrefab != null
                    ? GetInitialMeshSize(m_segmentVisualPrefab.transform)
                    : 0;
            }

            // Removing before adding keeps repeated Init calls from doubling segment creation.
            movement.OnReflect -= CreateTrailSegment;
            movement.OnReflect += CreateTrailSegment;

            TrailFinished = false;
        }

        protected bool LoadColliderPrefab(string assetId)
        {
            if (string.IsNullOrEmpty(assetId))
            {
                DIContainer.Logger.Error(GetType(), "No collider asset identifier has been specified for EffectZoneTrail! Disabling component.");
                enabled = false;
                return false;
            }
            
            m_segmentColliderPrefab = DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(assetId) as GameObject;
            if (m_segmentColliderPrefab == null)
            {
                DIContainer.Logger.Error(GetType(), "Unable to load segment collider prefab for EffectZoneTrail! Disabling component.");
                enabled = false;
                return false;
            }
            return true;
        }

        protected void LoadVisualPrefab(string assetId)
        {
            if (string.IsNullOrEmpty(assetId))
            {
                DIContainer.Logger.Error(GetType(), "No visual asset identifier has been specified for EffectZoneTrail! Effect will be invisible.");
            }

            m_segmentVisualPrefab = DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(assetId) as GameObject;
            if (m_segmentVisualPrefab == null)
            {
                DIContainer.Logger.Error(GetType(), "Unable to load segment collider prefab for EffectZoneTrail! Effect will be invisible.");
            }
        }



        public void FixedUpdate()
        {
            // Skip if we had to stop in the meantime
            if (TrailFinished)
                return;

            // If we were not able to finish the trail due to unexpected errors, finish it now
            if (!TrailFinished)
            {
                // Speed near zero counts as stopped, which closes the trail.
                if (m_movement.CurrentSpeed.sqrMagnitude <= 0.000001f)
                {
                    FinishTrailCreation(m_target);
                    return;
                }
            }
            UpdateLastSegmentLength();
        }

        public void CreateTrailSegment(Transform transform)
        {
            // The current segment is closed at the reflection point before a new one starts.
            UpdateLastSegmentLength();

            // For tiled modes a visual tile is added at the turn point, so tiling continues up to
            // the corner.
            if(visualization != ArenaPropTrailVisualization.Stretched && m_lastSegment != null)
            {
                CreateVisualSegment(transform);

                // for tiling we need to update the previous visual segment because we now know the next target position
                UpdateLastVisualSegment();
            }

            CreateColliderSegment(transform);

            CreateVisualSegment(transform);
        }


        /// <summary>
        /// Starts a collider segment at the given transform with zero length;
        /// UpdateLastColliderSegment stretches it afterwards.
        /// </summary>
        protected void CreateColliderSegment(Transform transform)
        {
            // create next segment
            GameObject obj = GameObject.Instantiate(m_segmentColliderPrefab);

            // set initial z length from collider bounds
            if (m_lastSegment == null)
            {
                Collider collider = obj.GetComponent<Collider>();
                if (collider != null)
                {
                    // Prefab's unscaled length is measured once, on the first segment, and used to
                    // turn distance into z scale.
                    m_segmentColliderLength = collider.bounds.size.z;
                }
            }

            obj.transform.SetParent(gameObject.transform);
            obj.transform.position = transform.position;
            obj.transform.eulerAngles = transform.eulerAngles;
            // Zero length at first, so the segment does not reach ahead of the prop.
            obj.transform.localScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, 0);

            // register callbacks
            m_lastSegment = obj.GetComponent<ColliderPiece>();

            if (m_lastSegment != null)
            {
                m_lastSegment.SetActions(m_prop.OnTriggerEnter, m_prop.OnTriggerStay, null);
            }

            // reset trail, so the next visual segment does not get stretched anymore (its an independent segment)
            m_lastVisualSegment = null;
        }

        protected void CreateVisualSegment(Transform transform)
        {
            // without a visual prefab the effect stays invisible
            if (m_segmentVisualPrefab == null)
                return;

            // create next segment
            GameObject obj = GameObject.Instantiate(m_segmentVisualPrefab);

            // tiled segments are independent, stretched segments are tied to collider segment
            obj.transform.SetParent(visualization != ArenaPropTrailVisualization.Stretched ? gameObject.transform : m_lastSegment.transform);

            // initial rotation
            obj.transform.eulerAngles = transform.eulerAngles;

            // stretched segments, configure visual undershoot protection
            {
                // first transform root will be below ground (because no front visual segment is there),
                // so it has to be configured using collider segment length, so its front is in place
                if (m_lastVisualSegment == null)
                {
                    obj.transform.position = m_lastSegment.transform.position;
                }
                // second transform root will be placed in front of the last visual segment,
                // so it can be used to stretch the previous segment out
                else
                {
                    // Later tiles start where the previous tile ends, one visual length ahead
                    // along its forward.
                    obj.transform.position = m_lastVisualSegment.position + m_lastVisualSegment.forward * m_segmentVisualLength;
                }
            }

            // reset transform scale
            obj.transform.localScale = Vector3.one;

            // keep transform root for update functions
            m_lastVisualSegment = obj.transform;

            // stretched visual segments need a 0-length initial segment
            if (visualization == ArenaPropTrailVisualization.Tiled)
            {
                m_segmentVisualLengthScale = 1f;
            }
            if (visualization != ArenaPropTrailVisualization.TiledNoStretch)
            {
                // Tiled and Stretched visuals start at zero length and grow; TiledNoStretch keeps
                // full size.
                m_lastVisualSegment.localScale = new Vector3(1, 1, 0);
            }
        }



        public void UpdateLastSegmentLength()
        {
            UpdateLastColliderSegment();

            UpdateLastVisualSegment();
        }

        protected void UpdateLastColliderSegment()
        {
            // close last segment
            if (m_lastSegment == null)
            {
                return;
            }

            Vector3 direction = m_target.position - m_lastSegment.transform.position;

            // only for length, the transform scaling is previous round since the update loop
            float finalLength = direction.magnitude;

            // close last segment, by stretching its length (z scale)
            Vector3 lastSegmentScale = m_lastSegment.transform.localScale;
            // Scale equals distance over unscaled length; e.g. 6 units travelled with a 2 unit
            // prefab gives z scale 3.
            lastSegmentScale.z = finalLength / m_segmentColliderLength;
            m_lastSegment.transform.localScale = lastSegmentScale;
            // Aims the segment from its start toward the current target position.
            m_lastSegment.transform.rotation = Quaternion.LookRotation(direction.normalized);
        }

        protected void UpdateLastVisualSegment()
        {
            // close last segment
            if (m_lastVisualSegment == null)
            {
                return;
            }

            Vector3 direction = m_target.position - m_lastVisualSegment.position;

            // only for length, the transform scaling is previous round since the update loop
            float finalLength = direction.magnitude;

            // only tiled segments get stretched
            if (visualization != ArenaPropTrailVisualization.Tiled)
            {
                // scale it to default
                m_lastVisualSegment.localScale = Vector3.one;
            }
            else
            {
                // close last segment, by stretching its length (z scale)
                Vector3 lastSegmentScale = m_lastVisualSegment.transform.localScale;
                lastSegmentScale.z = finalLength / m_segmentVisualLength;

                // stay inside segment bounds
                lastSegmentScale.z = Mathf.Clamp(lastSegmentScale.z, 0, m_segmentVisualLengthScale);
                
                m_lastVisualSegment.localScale = lastSegmentScale;
            }
            
            m_lastVisualSegment.transform.rotation = Quaternion.LookRotation(direction.normalized);

            // we need update in case of stretching only
            if (visualization != ArenaPropTrailVisualization.Stretched)
            {
                CreateNextVisualSegment();
            }
        }

        protected void CreateNextVisualSegment()
        {
            // tiled stretched segments need full collider length because the visuals will be stretched out over the arena
            if (visualization == ArenaPropTrailVisualization.Tiled)
            {
                // Exact comparison works because the clamp sets the value to the upper bound
                // exactly.
                if (m_lastVisualSegment.localScale.z == m_segmentVisualLengthScale)
                {
                    CreateVisualSegment(m_target);
                }
            }
            // tiled independent segments only need to check based on distance
            else
            {
                Vector3 direction = m_target.position - m_lastVisualSegment.transform.position;

                // Independent tiles are added once the target is two tile lengths past the last
                // tile.
                if (direction.magnitude >= (m_segmentVisualLength * 2))
                {
                    CreateVisualSegment(m_target);
                }
            }
        }



        public void FinishTrailCreation(Transform transform)
        {
            // finish last segment
            UpdateLastSegmentLength();

            // close last segment
            if (visualization != ArenaPropTrailVisualization.Stretched && m_lastVisualSegment != null)
            {
                // Requires a visual segment; skipped when none has been created.
                Vector3 direction = m_target.position - m_lastVisualSegment.position;

                if (visualization == ArenaPropTrailVisualization.Tiled
                    || direction.magnitude >= m_segmentVisualLength * 1.5f)
                {
                    CreateVisualSegment(m_target);
                    UpdateLastVisualSegment();
                }
            }

            // reset for next use
            m_lastSegment = null;

            m_lastVisualSegment = null;

            // stop sending creator ticks
            m_movement.OnReflect -= CreateTrailSegment;
            // Also unsubscribes from OnStop in case a caller subscribed this method there.
            m_movement.OnStop -= FinishTrailCreation;

            TrailFinished = true;
        }

        /// <summary>
        /// Returns the z length of the first child mesh, or of the root mesh, including local
        /// scale; 1 when none is found.
        /// </summary>
        private float GetInitialMeshSize(Transform root)
        {
            // try to find visible mesh in the first childs (this supports elements like arrow heads or tile edges)
            foreach (Transform child in root)
            {
                MeshFilter mesh = child.GetComponent<MeshFilter>();
                if (mesh != null)
                {
                    return mesh.mesh.bounds.size.z * child.localScale.z;
                }
            }

            // otherwise try to find mesh in root element
            MeshFilter rootmesh = root.GetComponent<MeshFilter>();
            if (rootmesh != null)
            {
                return rootmesh.mesh.bounds.size.z * root.localScale.z;
            }

            // otherwise there is no visual element
            return 1;
        }
    }
}
