/*
 * Plain result holders for asynchronous asset requests, each pairing a completion flag with either
 * a loaded object or an instantiated GameObject.
 */
using UnityEngine;

namespace Bellanor.AssetManagement
{
	public class AssetProviderRequest 
	{
        public AssetProviderRequest()
        {
        }

        public bool isDone { get; set; }

        public UnityEngine.Object asset { get; set; }        
	}
    
    public class AssetInstantiateRequest
    {
        public AssetInstantiateRequest()
        { }
        public bool isDone { get; set; }

        public GameObject GameObject { get; set; }
    }
}
