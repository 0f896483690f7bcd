// Stands in for PUN's prefab source (prefabs in a Resources folder): the prefabs PhotonNetwork.Instantiate may make, by name.
namespace Stubs
{
    // The player's scene setup registers each prefab under the name src passes to PhotonNetwork.Instantiate.
    public static class Network
    {
        public static void registerprefab(string name, UnityEngine.GameObject prefab) { Photon.Pun.PhotonNetwork.prefabs[name] = prefab; }
    }
}
