/*
 * Draws a GUI radar: a background texture placed from the screen position of the _Radar2013
 * object, plus a blip for every object carrying one of the configured tags. Each blip is placed by
 * distance and bearing in centerObject's heading frame, and raised by its height above
 * centerObject's plane. Nothing is drawn while centerObject is unset.
 */
using UnityEngine;
public class UtilityRadar : MonoBehaviour {

    public Texture    radarBG;
    public Transform  centerObject;
    /// <summary>
    /// World-to-pixel factor for blip offsets.
    /// </summary>
    public float      mapScale  = 0.3f;
    public float      RadarSize = 150f;

    public float      maxDist = 200f;
    public bool       RenderRadar = true;

    public float      RadarX;
    public float      RadarY;
    private Vector2   mapCenter;

    /// <summary>
    /// Each entry pairs a tag with the icon drawn for objects carrying it.
    /// </summary>
    public RComp[]    RadaObjects;

    [System.Serializable]
    public class RComp {
        public Texture OnRadar;
        public string  TagName;
    }

    void Start() {
        GameObject radarGO = GameObject.Find("_Radar2013");
        Vector3 CenterScreen = Camera.main.WorldToScreenPoint(radarGO.transform.position);
        RadarX = CenterScreen.x;
        RadarY = CenterScreen.y;
    }

    public void OnGUI() {
        if (centerObject) {
            // The rect ends at (RadarX, RadarY), so that point is the background's bottom-right
            // corner; mapCenter is the rect's middle.
            Rect drawPosition = new Rect(RadarX - RadarSize, RadarY - RadarSize, RadarSize, RadarSize);
            Matrix4x4 saveMatrix = GUI.matrix;
            if (RenderRadar) {
                GUI.DrawTexture(drawPosition, radarBG, ScaleMode.StretchToFill);
            }
            GUI.matrix = saveMatrix;
            
            mapCenter = new Vector2(RadarX - (RadarSize/2f), RadarY - (RadarSize/2f));

            foreach (RComp RC in RadaObjects) {
                // Searched by tag on every OnGUI call, once per configured entry.
                GameObject[] tagged = GameObject.FindGameObjectsWithTag(RC.TagName);
                foreach (GameObject go in tagged) {
                    drawBlip(go, RC.OnRadar);
                }
            }
        }
    }

    void drawBlip(GameObject go, Texture aTexture) {
        Vector3 CenterPos = centerObject.position;
        Vector3 BlipPos = go.transform.position;
        // Full 3D distance, used as the blip's radius on the map.
        float depth = Vector3.Distance(CenterPos, BlipPos);

        // calculate the distance from the center of the map to the object 
        float dx = CenterPos.x - BlipPos.x;
        float dz = CenterPos.z - BlipPos.z;

        // get the angle the object is at
        float angleToObject = Mathf.Atan2(dx, dz) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;

        // using some math (thanks Pythagoras), we get the point on the map where the object is
        float radarX = depth * Mathf.Cos(angleToObject * Mathf.Deg2Rad);
        float radarY = depth * Mathf.Sin(angleToObject * Mathf.Deg2Rad);

        Plane p = new Plane(centerObject.transform.up, centerObject.transform.position);
        // Signed height above the centre's plane, divided by mapScale. Multiplying by mapScale
        // again below makes the stem length in pixels equal the raw height.
        float VertDistance = (p.GetDistanceToPoint(go.transform.position)/mapScale);

        // determine where to draw the blip on the radar display 
        radarX *= mapScale;
        radarY *= mapScale;
        
        float ScreenScale   = 120f;
        float OpacityRadius = 0.7f;
        float OpacityRadius2= 0.9f;

        // Blips show only within maxDist and below a scaled height of 120.
        if (depth <= maxDist && VertDistance < ScreenScale) {
            
            float scale = 32;
            float Transparency = 1f;
            // Fading starts past 84 (70% of 120) in height and past 90% of maxDist in distance.
            // With maxDist 200, a depth of 184 gives 1/(184 − 180) = 0.25. When both apply, the
            // distance rule wins.
            if (VertDistance > ScreenScale*OpacityRadius) {
                Transparency = 1f/(VertDistance - ScreenScale*OpacityRadius);
            }
            if (depth > maxDist*OpacityRadius2) {
                Transparency = 1f/(depth - maxDist*OpacityRadius2);
            }
            Debug.Log("Alpha: " + Transparency); 
            Color defColor      = GUI.color;
            GUI.color           = new Color (1, 1, 1, Transparency); 

            // planePos is the blip's spot on the radar plane and iconPos is that spot raised by
            // its height. The line joins them and the 32-pixel icon is centred on iconPos.
            Vector2 planePos    = new Vector2((int)(mapCenter.x + radarX), (int)(mapCenter.y - radarY));
            Vector2 iconPos     = new Vector2((int)(mapCenter.x + radarX), (int)(mapCenter.y - radarY - VertDistance * mapScale));

            Drawing.DrawLine(planePos, iconPos, new Color(1,1,1f,Transparency), 2f);
            GUI.DrawTexture(new Rect((int)(mapCenter.x + radarX - (scale / 2)), (int)(mapCenter.y - radarY - VertDistance * mapScale - (scale / 2)), scale, scale), aTexture);
            GUI.color           = defColor;
        }
    }
}
