/*
 * Exposes each portal operation as a typed method. Each method packs its arguments into an object
 * array, calls SoapHttpClientProtocol.Invoke with the operation's name, and casts the returned
 * objects back. Invoke finds the calling method's metadata by the name string, so that string must
 * equal the method's own name. It then uses the SoapDocumentMethod attribute and the parameter
 * names to build the request XML and read the response. Results arrive as an array: the return
 * value first, then each out parameter in order.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

// Client proxy of the listening portal's web service (SOAP 1.1, document/literal, wrapped),
// written by hand in the form of a wsdl.exe proxy. The caller sets Url and CookieContainer;
// the login session is a cookie, so Login, Logout and Purchase must share one container.
namespace Prilevo.English.Listening.Client.Common.PortalWS
{
    /// <summary>
    /// Declares the binding in the portal namespace; every method attribute below repeats the same
    /// namespace for the request and response elements.
    /// </summary>
    [WebServiceBinding(Name = "PortalServiceSoap", Namespace = PortalNamespace.Value)]
    public class PortalService : SoapHttpClientProtocol
    {
        /// <summary>
        /// The SOAPAction is PortalNamespace.Value followed by the operation name. With the Wrapped
        /// style, the arguments sit inside one element named after the operation.
        /// </summary>
        [SoapDocumentMethod(PortalNamespace.Value + "GetLatestVersion",
            RequestNamespace = PortalNamespace.Value, ResponseNamespace = PortalNamespace.Value,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ClientVersion GetLatestVersion(string clientVersion)
        {
            // Argument values must be listed in the method's parameter order; results[0] holds the
            // return value.
            object[] results = this.Invoke("GetLatestVersion", new object[] { clientVersion });
            return (ClientVersion)results[0];
        }

        [SoapDocumentMethod(PortalNamespace.Value + "GetAllCategories",
            RequestNamespace = PortalNamespace.Value, ResponseNamespace = PortalNamespace.Value,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Category[] GetAllCategories()
        {
            // Operations without parameters pass an empty array.
            object[] results = this.Invoke("GetAllCategories", new object[0]);
            return (Category[])results[0];
        }

        // A wrong user name or password comes back as a SOAP fault: a SoapException whose
        // Message is the server's text.
        [SoapDocumentMethod(PortalNamespace.Value + "Login",
            RequestNamespace = PortalNamespace.Value, ResponseNamespace = PortalNamespace.Value,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public User Login(string userName, string password, out int[] purchasedMaterialIds)
        {
            object[] results = this.Invoke("Login", new object[] { userName, password });
            // Out values follow the return value in the results array, so results[1] is the
            // purchased id list and results[0] is the User.
            purchasedMaterialIds = (int[])results[1];
            return (User)results[0];
        }

        [SoapDocumentMethod(PortalNamespace.Value + "Logout",
            RequestNamespace = PortalNamespace.Value, ResponseNamespace = PortalNamespace.Value,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Logout()
        {
            // Nothing is returned; the call only reaches the server, carrying whatever cookies the
            // container holds.
            this.Invoke("Logout", new object[0]);
        }

        [SoapDocumentMethod(PortalNamespace.Value + "Purchase",
            RequestNamespace = PortalNamespace.Value, ResponseNamespace = PortalNamespace.Value,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public User Purchase(int materialId, out int[] purchasedMaterialIds)
        {
            // Reads its results like Login: the user in results[0] and the purchased ids in
            // results[1].
            object[] results = this.Invoke("Purchase", new object[] { materialId });
            purchasedMaterialIds = (int[])results[1];
            return (User)results[0];
        }

        [SoapDocumentMethod(PortalNamespace.Value + "GetMaterial",
            RequestNamespace = PortalNamespace.Value, ResponseNamespace = PortalNamespace.Value,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Material GetMaterial(int materialId)
        {
            object[] results = this.Invoke("GetMaterial", new object[] { materialId });
            return (Material)results[0];
        }

        [SoapDocumentMethod(PortalNamespace.Value + "GetMaterials",
            RequestNamespace = PortalNamespace.Value, ResponseNamespace = PortalNamespace.Value,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Material[] GetMaterials(int[] materialIds)
        {
            // Fetches several materials in one round trip instead of one GetMaterial call each.
            object[] results = this.Invoke("GetMaterials", new object[] { materialIds });
            return (Material[])results[0];
        }

        [SoapDocumentMethod(PortalNamespace.Value + "QueryMaterials",
            RequestNamespace = PortalNamespace.Value, ResponseNamespace = PortalNamespace.Value,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int[] QueryMaterials(int[] categoryIds, string keyword, string filter, string orderBy)
        {
            // Returns ids only; the Material records themselves come from GetMaterial or
            // GetMaterials.
            object[] results = this.Invoke("QueryMaterials", new object[] { categoryIds, keyword, filter, orderBy });
            return (int[])results[0];
        }

        [SoapDocumentMethod(PortalNamespace.Value + "QueryLastUpdated",
            RequestNamespace = PortalNamespace.Value, ResponseNamespace = PortalNamespace.Value,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int[] QueryLastUpdated(int[] categoryIds)
        {
            object[] results = this.Invoke("QueryLastUpdated", new object[] { categoryIds });
            return (int[])results[0];
        }

        [SoapDocumentMethod(PortalNamespace.Value + "GetAllAdPages",
            RequestNamespace = PortalNamespace.Value, ResponseNamespace = PortalNamespace.Value,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AdPage[] GetAllAdPages()
        {
            object[] results = this.Invoke("GetAllAdPages", new object[0]);
            return (AdPage[])results[0];
        }
    }
}
