using System.Collections.Generic;

namespace LittleEmpire2.Base.Network.Http
{
    /// <summary>
    /// The server URLs that stand in for one another. Url is the one in use; Flip moves on to the
    /// next, after the last back to the first.
    /// </summary>
    public class UrlGroup
    {
        private List<string> urls;
        private int index;

        public UrlGroup(List<string> urls)
        {
            this.urls = new List<string>(urls);
        }

        public string Url
        {
            get { return urls.Count > 0 ? urls[index] : string.Empty; }
        }

        public void Flip()
        {
            if (urls.Count > 0)
            {
                index = (index + 1) % urls.Count;
            }
        }
    }
}
