// Stand-in for UnityEngine.RectTransformUtility (Unity engine): screen point -> local point of a UI rect.
namespace UnityEngine
{
    public sealed class RectTransformUtility
    {
        // Without a camera the rect's world space is screen pixels (an overlay canvas); with one, the
        // point is where the camera's ray through the screen point meets the rect's plane.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (rect == null)
            {
                return false;
            }
            Vector3 world;
            if (cam == null)
            {
                world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            }
            else
            {
                Vector3 origin;
                Vector3 direction;
                if (cam.orthographic)
                {
                    origin = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
                    direction = cam.transform.rotation * Vector3.forward;
                }
                else
                {
                    origin = cam.transform.position;
                    direction = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1f)) - origin;
                }
                Vector3 normal = rect.rotation * Vector3.forward;
                float facing = Vector3.Dot(direction, normal);
                if (System.Math.Abs(facing) < 1e-6f)
                {
                    return false;
                }
                float distance = Vector3.Dot(rect.position - origin, normal) / facing;
                world = origin + direction * distance;
            }
            Vector3 local = rect.InverseTransformPoint(world);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }
    }
}
