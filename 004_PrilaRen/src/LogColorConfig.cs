using System.Web.Script.Serialization;
using static System.Net.Mime.MediaTypeNames;
