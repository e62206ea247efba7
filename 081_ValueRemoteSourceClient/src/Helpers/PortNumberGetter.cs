/*
 * Resolves the TCP port for the remote value source from a settings container, kept as the "Port"
 * value under the "ValueRemoteSource" node. The service side creates that node and value when they
 * are missing, moves the port past any taken by active listeners, and saves the result. The client
 * side only reads the value back. If the node or value is missing, the client logs through
 * DigiException and uses 20945.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using D3API.Common.ValueContainer;
using Solrovan;

namespace ValueRemoteSource.Client.Helpers
{
	public class PortNumberGetter
	{
		#region Statics

		private const string _portProperty = "Port";
		private const string _valueRemoteSourceProperty = "ValueRemoteSource";
		private const long _defaultPort = 20945;

		/// <summary>
		/// Получить номер порта для клиента
		/// </summary>
		internal static long GetPortNumberClient(IValueContainer publicSettingNode)
		{
			if (publicSettingNode == null)
			{
				throw new ArgumentNullException("ValueRemoteSource: publicSettingNode can not be a null");
			}

			var result = _defaultPort;
			IValueContainer root;
			if ((root = publicSettingNode.FindNode(_valueRemoteSourceProperty)) == null)
			{
				DigiException.AssertAndLog("ValueRemoteSource.Client: Service is not created node with port configuration. Used default port number");
				return result;
			}
			if (!root.TryGetValue(ref result, _portProperty))
			{
				DigiException.AssertAndLog("ValueRemoteSource.Client: Service is not defined port number. Used default port number");
			}
			return result;
		}

		/// <summary>
		/// Получить номер порта для сервиса, additionalPort - свободный порт
		/// </summary>
		public static long GetPortNumberForService(IValueContainer publicSettingNode)
		{
			if (publicSettingNode == null)
			{
				throw new ArgumentNullException("ValueRemoteSource: publicSettingNode can not be a null");
			}

			IValueContainer root;
			if ((root = publicSettingNode.FindNode(_valueRemoteSourceProperty)) == null)
			{
				root = publicSettingNode.CreateNode(_valueRemoteSourceProperty, string.Empty);
			}

			var port = _defaultPort;
			if (!root.TryGetValue(ref port, _portProperty))
			{
				root.SetValue(_portProperty, port);
			}

			int additionalPort = (int)(port);
			// Listener ports are sorted in ascending order. Each one equal to the candidate bumps
			// the candidate by one, and the first larger one ends the search. For example,
			// candidate 20945 with listeners 80, 20945, 20946 and 30000 becomes 20947.
			foreach (var value in IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(o => o.Port).OrderBy(o => o).ToArray())
			{
				if (additionalPort == value)
				{
					additionalPort++;
				}
				//номера портов которые меньше additionalPort - нужно пропустить
				else if (additionalPort < value)
				{
					break;
				}
			}
			// A moved port is written back, so the client's read of the same node returns it.
			if (additionalPort != port)
			{
				root.SetValue(_portProperty, port = additionalPort);
			}
			return port;
		} 

		#endregion
	}
}
