/*
 * Downloads one image file from MainUrl/ImageDir to a local path; both properties must be set
 * before calling.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.IO;

namespace waka.lib.Repositories
{
    public class WakaRepository
    {
        public string MainUrl { get; set; }
        public string ImageDir { get; set; }

        public async Task DownloadImageFile(string fnameWithExt, string outpath)
        {
            // For example, MainUrl base, ImageDir img and a.png give base/img/a.png.
            var url = $"{this.MainUrl}/{this.ImageDir}/{fnameWithExt}";

            using (HttpClient httpClient = new HttpClient())
            {
                // An error status throws before outpath is created, so no error body is saved as the
                // image.
                HttpResponseMessage response = await httpClient.GetAsync(new Uri(url), HttpCompletionOption.ResponseHeadersRead);
                response.EnsureSuccessStatusCode();

                // File.Create overwrites any existing file at outpath, and the body is copied
                // straight from the network stream.
                using (var fileStream = File.Create(outpath))
                using (var contentStream = await response.Content.ReadAsStreamAsync())
                {
                    contentStream.CopyTo(fileStream);
                    fileStream.Flush();
                }
            }
        }
    }
}
