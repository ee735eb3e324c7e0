// Stand-in for Relief Terrain Pack's LOD manager component (not the real plugin): terraincomposer_save
// only looks it up by name on the "_RTP_LODmanager" object.
public class RTP_LODmanager : UnityEngine.MonoBehaviour
{
}
