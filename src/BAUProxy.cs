/*
 * Holds the address and credentials of a web proxy; BAUploader builds a WebProxy from Uri, which
 * must parse as an absolute URI, and attaches UserName and Password as its network credentials.
 */
using System;

namespace VMC.BAU
{
    public class BAUProxy
    {
        string _uri;
        string _userName;
        string _password;
          
        public string Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public BAUProxy(string uri, string userName, string password)
        {
            _uri = uri;
            _userName = userName;
            _password = password;

        }

    }


}
