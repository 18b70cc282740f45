/*
 * Defines the records the portal operations exchange. Each is a class of public fields that
 * XmlSerializer writes and reads by field name. Every type sits in PortalNamespace.Value, the
 * namespace the service attributes use, so element names and namespaces line up on both ends of
 * the call.
 */
using System;
using System.Xml.Serialization;

// Data classes of the listening portal's web service. The client's proxy (PortalService.cs) and
// the server stand-in in stubs/PortalServer both compile this file, so both sides agree on them.
namespace Prilevo.English.Listening.Client.Common.PortalWS
{
    [XmlType(Namespace = PortalNamespace.Value)]
    public class ClientVersion
    {
        public string Version;
        public string UpdateLog;
        public string DownloadUrl;
        public int ForceInstall;
    }

    [XmlType(Namespace = PortalNamespace.Value)]
    public class Category
    {
        public int CategoryId;
        public int ParentId;
        public string Name;
        public string EnglishName;
        public string Description;
    }

    [XmlType(Namespace = PortalNamespace.Value)]
    public class Material
    {
        public int MaterialId;
        public int CategoryId;
        public string Name;
        public string EnglishName;
        public string Description;
        public string AudioUrl;
        public DateTime ProgramDate;
        public int Size;
        public int Price;
        public string OriginalText;
    }

    [XmlType(Namespace = PortalNamespace.Value)]
    public class User
    {
        public int UserId;
        public string UserName;
        public string NickName;
        public int Balance;
        /// <summary>
        /// Filled in by LoginForm from what was typed, not by the service response.
        /// </summary>
        public string Password;
    }

    [XmlType(Namespace = PortalNamespace.Value)]
    public class AdPage
    {
        public string ImageUrl;
        public string ClickUrl;
        public int Duration;
    }

    public static class PortalNamespace
    {
        /// <summary>
        /// Keep the trailing slash, because each SOAPAction is built as this value followed
        /// directly by the operation name.
        /// </summary>
        public const string Value = "http://listening-portal.example/PortalService/";
    }
}
