/*
 * Represents a server path such as "/users" and issues GET requests to it through
 * UniParse.Instance. Each request method returns its result object at once with isDone cleared.
 * The send callback then fills in the status code, decoded JSON or items, and any error. It sets
 * isDone only as its last step, so the fields are complete before a poller sees completion.
 * Authenticate also stores the returned session token on UniParse.Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

 public class ParseClass
 {
     public string root;
 	
     public ParseClass(string root)
     {
         this.root = root;
     }
 	public static ParseClass users = new ParseClass("/users");
 	public static ParseClass files = new ParseClass("/files");
 	
 	public static ParseInstance Authenticate(string username, string password)
     {
 		ParseInstance instance = new ParseInstance(ParseClass.users);
 		instance.isDone = false;
 		
 		
 		// Both values are URL-encoded and sent as query parameters of the login GET.
 		string reqString  = "username=" + HTTP.URL.Encode(username) + "&password=" + HTTP.URL.Encode(password);
 		
 		HTTP.Request httpRequest  = UniParse.Instance.Request("GET", "/login?" + reqString);
 		
 		
 		httpRequest.Send(delegate(HTTP.Request request) {
 			
 			instance.code = request.response.status;
 	        try {
 				instance.json = (Hashtable) JSON.JsonDecode(request.response.Bytes);
 				
 				if (instance.json.ContainsKey("error")) {
 			        instance.error = (string) instance.json["error"];
 			    }
 			    else {
 					// The session token is stored only when the response carries no "error" key.
 					UniParse.Instance.sessionToken = instance.Get<string>("sessionToken");
 			    }
 	        } catch (System.Exception e) {
 	            instance.error = e.ToString();
 	        }
 	
 	        // Errors are logged only in debug mode; otherwise they are kept only in
 	        // instance.error.
 	        if (instance.error != null && DebugMode.DEBUG)
 	            Debug.LogWarning(instance.error);
 	
         	instance.isDone = true;
 	    });
     	return instance;		
     }
 	
 	public string className {
 		get
 		{
 			// For other roots, splitting must give exactly three parts. For example,
 			// "/classes/Score" splits into "", "classes" and "Score", giving "Score". The root
 			// "/files" gives two parts and throws.
 			if (root == "/users")
 				return "_User";
 			else
 			{
 				string[] parts = root.Split('/');
 				if (parts.Length != 3)
 					throw new System.IndexOutOfRangeException("Invalid root");
 				
 				return parts[2];
 			}
 			
 		}
 	}
 	
     public ParseInstance New()
     {
         return new ParseInstance(this);
     }
 	
 	public ParseInstance Get(string objectId)
     {
         ParseInstance instance  = new ParseInstance(this);
 		instance.isDone = false;
 				
 		HTTP.Request httpRequest = UniParse.Instance.Request ("GET", string.Format("{0}/{1}", this.root, objectId));
 		
 		httpRequest.Send(delegate(HTTP.Request request) {
 			
 			instance.code = request.response.status;
 			// The request URI is kept with the result, unlike in Authenticate.
 			instance.uri = request.uri.ToString();
 	        try {
 				instance.json = (Hashtable) JSON.JsonDecode(request.response.Bytes);
 				
 				if (instance.json.ContainsKey("error")) {
 			        instance.error = (string) instance.json["error"];
 			    }
 			
 	        } catch (System.Exception e) {
 	            instance.error = e.ToString();
 	        }
 	
 	        if (instance.error != null && DebugMode.DEBUG)
 	            Debug.LogWarning(instance.error);
 	
         	instance.isDone = true;
     });
     	return instance;			
     }
 
     public ParseInstanceCollection List()
     {
 		return List(null);
     }
     public ParseInstanceCollection List(string query)
     {		
         ParseInstanceCollection instance  = new ParseInstanceCollection(this);
         instance.isDone = false;
 		
 		// The query is URL-encoded but for its "=" and "&" separators. A null query requests the bare root.
 		HTTP.Request httpRequest = UniParse.Instance.Request ("GET", query == null ? string.Format("{0}", this.root) : string.Format("{0}?{1}", this.root, HTTP.URL.Encode(query).Replace("%3D", "=").Replace("%26", "&")));
 		
 		httpRequest.Send(delegate(HTTP.Request request) {
 			
 			instance.code = request.response.status;
 			instance.uri = request.uri.ToString();
 	        
             Hashtable body = null;
 	        
 	        try {
 				body = (Hashtable) JSON.JsonDecode(request.response.Bytes);
 	        } catch (System.Exception e) {
 	            instance.error = e.ToString();
 	        }
         
 			// When decoding fails, body stays null, so items remains null and only the error is
 			// set.
 			if (body != null) {
 				if (body.ContainsKey("error")) {
 			        instance.error = (string) body["error"];
 			    } else {
 			
 					List<ParseInstance> items = new List<ParseInstance>();
 					
 			        // Each entry of "results" is cast to a Hashtable and wrapped as a
 			        // ParseInstance of this class.
 			        foreach (var result in (ArrayList)body["results"])
 			        {
 			            ParseInstance item = new ParseInstance(this);
 			            item.json = (Hashtable) result;
 			            items.Add(item);
 			        }
 				
 					// Items are assigned only on success, so callers should check error before
 					// reading them.
 					instance.items = items.ToArray();
 				}
 			}
 	
 	        if (instance.error != null && DebugMode.DEBUG)
 	            Debug.LogWarning(instance.error);
 	
         	instance.isDone = true;
 	    });
 		
         return instance;
     }
 }
