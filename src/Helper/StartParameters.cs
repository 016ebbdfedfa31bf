using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Web;

namespace Alrato.Telamon.Framework.General.Helper
{
    /// <summary>
    /// Applications can contain 
    /// parameters that are supplied to the application
    /// at startup. This class abstracts out startup parameters.
    /// 
    /// Note that each args may be of the form:
    /// 
    /// name=value
    /// 
    /// therefore we need to separate out the keyname from its value
    /// 
    /// </summary>
    public class StartParameters : Dictionary<String, String>, IStartParameter
    {
        public static IStartParameter Instance
        {
            get;
            private set;
        }


        /// <summary>
        /// static factory method to create a StartParameter instance given
        /// a query string. Query string must start with '?' as well as the parameters
        /// must be separated by '&amp;'.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static TStartParameters CreateFromQuery<TStartParameters>(String query) where TStartParameters : StartParameters, new()
        {
            TStartParameters startParameter = new TStartParameters();
            Instance = startParameter;

            if (query == null || query.Length == 0)
            {
                return startParameter;
            }
            
            // trim possible '?' from the beginning
            query = query.Trim(new char[] {'?'});
            if (query.Length == 0)
            {
                return startParameter;
            }

            NameValueCollection nameValues = HttpUtility.ParseQueryString(query);
            String[] names = nameValues.AllKeys;
            foreach (String name in names)
            {
                if (name == null)
                {
                    // parameters without '=' come under the null key; like args, they are names without a value
                    foreach (String flag in nameValues.GetValues(name))
                    {
                        startParameter.Add(flag, null);
                    }
                    continue;
                }
                startParameter.Add(name, nameValues[name]);
            }

            return startParameter;
        }

        /// <summary>
        /// create a new instance given the array of arguments of the form name=value.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static TStartParameters CreateFromArgs<TStartParameters>(String[] args) where TStartParameters : StartParameters, new()
        {
            TStartParameters startParameter = new TStartParameters();
            Instance = startParameter;

            if (args == null || args.Length == 0)
            {
                return startParameter;
            }


            foreach (String arg in args)
            {
                String[] nameValue = arg.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (nameValue.Length == 0)
                {
                    continue;
                }
                String name = nameValue[0];
                String value = (nameValue.Length == 2 ? nameValue[1] : null);
                startParameter.Add(name, value);
            }

            return startParameter;
        }


        public Boolean HasParameter(String parameterName)
        {
            return this.ContainsKey(parameterName);
        }

        public String GetParameter(String parameterName)
        {
            return this[parameterName];
        }
    }



    /// <summary>
    /// this class extends StartParameters by allowing the typing of the startparameter.
    /// possible base parameters can be overwritten with a specific implementation.
    /// </summary>
    /// <typeparam name="TStartParameters"></typeparam>
    public class StartParameters<TStartParameters> : StartParameters where TStartParameters : StartParameters, new()
    {
        public static TStartParameters TypedInstance
        {
            get
            {
                return (TStartParameters)StartParameters.Instance;
            }
        }

        public static TStartParameters CreateFromQuery(String query)
        {
            return StartParameters.CreateFromQuery<TStartParameters>(query);
        }

        public static TStartParameters CreateFromArgs(String[] args)
        {
            return StartParameters.CreateFromArgs<TStartParameters>(args);
        }

    }


}
