// Stand-in for Tapdaq.TDNativeAd (Tapdaq mediation SDK): a native ad whose image loads on the next frame as a blank texture.
using System;
using UnityEngine;

namespace Tapdaq
{
    public class TDNativeAd
    {
        internal TDNativeAd(string tag)
        {
            Tag = tag;
        }

        internal string Tag { get; }

        public Texture2D texture { get; private set; }

        public void LoadTexture(Action<TDNativeAd> onLoaded)
        {
            Host.NextFrame(() =>
            {
                texture = new Texture2D(512, 512);
                texture.name = Tag;
                onLoaded(this);
            });
        }
    }
}
