// 替身 (plain stand-in): 代替 Face++ (FaceppSDK) 的 FaceService 及站点用到的结果类。不连外网, 在本机按上传图片的字节做:
// 检测 = 读出图片, 缩成 32x32 灰度; 明暗有变化 (不是一片纯色) 就算一张脸, 记下它的感知哈希 (横向+纵向差值哈希, 128 位);
// 比对 = 两个哈希的汉明距离 → 相似度 confidence (0~100), 不低于 appSettings "FACE_SameConfidence" (默认 75) 算同一人。
// 脸与人 (person) 存在 appSettings "FaceStoreFile" (默认 ~/App_Data/FaceppStandIn.json)。api key/secret 不校验。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Web.Hosting;
using Stubs;

namespace FaceppSDK
{
    public class Face
    {
        public string face_id { get; set; }
        public string img_id { get; set; }
        public string tag { get; set; }
    }

    public class DetectResult
    {
        public string img_id { get; set; }
        public int img_width { get; set; }
        public int img_height { get; set; }
        public List<Face> face { get; set; }
    }

    public class PersonBasicInfo
    {
        public string person_id { get; set; }
        public string person_name { get; set; }
        public string tag { get; set; }
        public int added_face { get; set; }
    }

    public class AsyncResult
    {
        public string session_id { get; set; }
    }

    public class VerifyResult
    {
        public bool is_same_person { get; set; }
        public double confidence { get; set; }
    }

    public class FaceService
    {
        private static readonly object sync = new object();
        private string apiKey;
        private string apiSecret;

        public FaceService(string apiKey, string apiSecret)
        {
            this.apiKey = apiKey;
            this.apiSecret = apiSecret;
        }

        /// <summary>检测图片中的脸 (imgPath: 物理路径或站点虚拟路径)</summary>
        public DetectResult Detection_DetectImg(string imgPath, string mode = "", string attribute = "", string tag = "")
        {
            string file = imgPath;
            if (!File.Exists(file) && HostingEnvironment.IsHosted && (imgPath.StartsWith("/") || imgPath.StartsWith("~/")))
                file = HostingEnvironment.MapPath(imgPath);
            // mode and attribute are ignored here, so the result carries no face attributes or
            // positions, which Face++ returns on request.
            DetectResult result = new DetectResult { img_id = Guid.NewGuid().ToString("N"), face = new List<Face>() };
            string hash;
            using (Bitmap bmp = new Bitmap(file))
            {
                result.img_width = bmp.Width;
                result.img_height = bmp.Height;
                hash = Hash(bmp);
            }
            // An image yields at most one face here, however many it shows, whereas Face++ returns
            // one entry for each face it detects.
            if (hash == null) return result;
            Face face = new Face { face_id = Guid.NewGuid().ToString("N"), img_id = result.img_id, tag = tag };
            result.face.Add(face);
            Use(s => { s.faces.Add(new FaceRecord { face_id = face.face_id, hash = hash }); return 0; });
            return result;
        }

        /// <summary>建一个人, face_id 可以是逗号分隔的多个</summary>
        public PersonBasicInfo Person_Create(string person_name, string face_id, string tag, string group_id, string group_name)
        {
            return Use(s =>
            {
                PersonRecord p = new PersonRecord { person_id = Guid.NewGuid().ToString("N"), tag = tag };
                p.person_name = string.IsNullOrEmpty(person_name) ? p.person_id : person_name;
                if (s.persons.Exists(x => x.person_name == p.person_name)) throw new InvalidOperationException("NAME_EXIST");
                foreach (string id in (face_id ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!s.faces.Exists(f => f.face_id == id.Trim())) throw new InvalidOperationException("INVALID_FACE_ID: " + id);
                    p.faces.Add(id.Trim());
                }
                s.persons.Add(p);
                return new PersonBasicInfo { person_id = p.person_id, person_name = p.person_name, tag = p.tag, added_face = p.faces.Count };
            });
        }

        /// <summary>训练这个人 (之后才能比对)</summary>
        public AsyncResult Train_VerifyById(string person_id)
        {
            return Use(s =>
            {
                PersonRecord p = s.persons.Find(x => x.person_id == person_id);
                if (p == null) throw new InvalidOperationException("INVALID_PERSON_ID: " + person_id);
                // Training finishes at once here, so verification works right after this call; at
                // Face++ training runs asynchronously and the session_id is for polling its
                // status.
                p.trained = p.faces.Count > 0;
                return new AsyncResult { session_id = Guid.NewGuid().ToString("N") };
            });
        }

        /// <summary>这张脸是不是这个人; 人或脸不存在、人未训练时返回 null</summary>
        public VerifyResult Recognition_VerifyById(string person_id, string face_id)
        {
            return Use(s =>
            {
                PersonRecord p = s.persons.Find(x => x.person_id == person_id);
                FaceRecord face = s.faces.Find(f => f.face_id == face_id);
                if (p == null || face == null || !p.trained) return null;
                double best = 0;
                foreach (string id in p.faces)
                {
                    FaceRecord known = s.faces.Find(f => f.face_id == id);
                    if (known != null) best = Math.Max(best, Similarity(known.hash, face.hash));
                }
                double same;
                if (!double.TryParse(ConfigurationManager.AppSettings["FACE_SameConfidence"], out same)) same = 75;
                return new VerifyResult { confidence = Math.Round(best, 3), is_same_person = best >= same };
            });
        }

        /// <summary>128 位哈希的相似度: 100 * (1 - 汉明距离 / 128)</summary>
        internal static double Similarity(string hashA, string hashB)
        {
            int diff = 0;
            for (int i = 0; i < hashA.Length && i < hashB.Length; i++)
            {
                int x = Convert.ToInt32(hashA[i].ToString(), 16) ^ Convert.ToInt32(hashB[i].ToString(), 16);
                for (; x != 0; x >>= 1) diff += x & 1;
            }
            return 100.0 * (1 - diff / 128.0);
        }

        /// <summary>缩成 32x32 灰度, 做 9x8 横向差值哈希 + 8x9 纵向差值哈希 (32 位十六进制); 几乎纯色的图返回 null (没有脸)</summary>
        internal static string Hash(Bitmap bmp)
        {
            double[,] g = new double[32, 32];
            using (Bitmap small = new Bitmap(32, 32))
            {
                using (Graphics gr = Graphics.FromImage(small))
                {
                    gr.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    gr.DrawImage(bmp, 0, 0, 32, 32);
                }
                for (int y = 0; y < 32; y++)
                    for (int x = 0; x < 32; x++)
                    {
                        Color c = small.GetPixel(x, y);
                        g[x, y] = 0.299 * c.R + 0.587 * c.G + 0.114 * c.B;
                    }
            }
            double sum = 0, sq = 0;
            foreach (double v in g) { sum += v; sq += v * v; }
            double mean = sum / 1024;
            if (Math.Sqrt(sq / 1024 - mean * mean) < 8) return null;

            StringBuilder bits = new StringBuilder();
            for (int y = 0; y < 8; y++)
                for (int x = 0; x < 8; x++)
                    bits.Append(Cell(g, x, y, 9, 8) < Cell(g, x + 1, y, 9, 8) ? '1' : '0');
            for (int y = 0; y < 8; y++)
                for (int x = 0; x < 8; x++)
                    bits.Append(Cell(g, x, y, 8, 9) < Cell(g, x, y + 1, 8, 9) ? '1' : '0');
            StringBuilder hex = new StringBuilder();
            for (int i = 0; i < bits.Length; i += 4)
                hex.Append(Convert.ToInt32(bits.ToString(i, 4), 2).ToString("x"));
            return hex.ToString();
        }

        /// <summary>把 32x32 分成 cols x rows 格, 取第 (cx, cy) 格的平均灰度</summary>
        private static double Cell(double[,] g, int cx, int cy, int cols, int rows)
        {
            int x0 = cx * 32 / cols, x1 = (cx + 1) * 32 / cols, y0 = cy * 32 / rows, y1 = (cy + 1) * 32 / rows;
            double sum = 0;
            for (int x = x0; x < x1; x++)
                for (int y = y0; y < y1; y++) sum += g[x, y];
            return sum / ((x1 - x0) * (y1 - y0));
        }

        private static T Use<T>(Func<FaceStore, T> work)
        {
            return StandInFile.Use(sync, StandInFile.FromSetting("FaceStoreFile", "~/App_Data/FaceppStandIn.json"), work);
        }
    }

    internal class FaceRecord
    {
        public string face_id;
        public string hash;
    }

    internal class PersonRecord
    {
        public string person_id;
        public string person_name;
        public string tag;
        public bool trained;
        public List<string> faces = new List<string>();
    }

    internal class FaceStore
    {
        public List<FaceRecord> faces = new List<FaceRecord>();
        public List<PersonRecord> persons = new List<PersonRecord>();
    }
}
