/*
 * The web-image download component that HttpManager.Initialize puts on its object; nothing calls
 * it yet (the screens load their images with ImageDownloader).
 */
using UnityEngine;

public class WebImageDownLoader : MonoBehaviour
{
}
