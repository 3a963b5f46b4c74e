/*
 * Drives a COM driver by late binding. setType creates an instance from a ProgID, and the other
 * helpers get or set properties or call methods on it by name through reflection. setType must run
 * first, because the helpers use the type and instance it stores.
 */
using System;
using System.Reflection;
using System.Windows.Forms;


namespace EQMODTools.scope
{
	public class AscomWrapper
	{
		protected Type fType;
		protected object fWrappedObject;

		protected void setType(string typeName)
		{
			try {
				fType = System.Type.GetTypeFromProgID(typeName);
			} catch (NotImplementedException) {
				// No COM (Mono): the class of that full name stands in for the driver.
				fType = System.Type.GetType(typeName);
			}
			fWrappedObject=System.Activator.CreateInstance(fType);
		}
		protected void setProperty(string name, object[] value)
		{
			fType.InvokeMember(name,BindingFlags.SetProperty,null,fWrappedObject,value);
		}
		protected object getProperty(string name)
		{
			return fType.InvokeMember(name,BindingFlags.GetProperty,null,fWrappedObject,null);
		}

		protected object invokeMethod(string name, object[] param)
		{
			return fType.InvokeMember(name,BindingFlags.InvokeMethod,null,fWrappedObject,param);
		}
	}
}
