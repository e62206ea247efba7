/*
 * Node settings that AxiaNode.SetValues copies: id, address, credentials, meter offset, server
 * addresses and JSON and REST ports for A and B; UseBeginEnd and Pins are not included.
 */
namespace MatrixConfigurator.Model
{
    public interface IAxiaNode
    {
        string Id { get; set; }
        string Ip { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        double PeekMeterOffset { get; set; }

        string ServerIpAddrA1 { get; set; }
        string ServerIpAddrA2 { get; set; }
        string ServerIpAddrB1 { get; set; }
        string ServerIpAddrB2 { get; set; }

        int JsonTcpPortA { get; set; }
        int JsonTcpPortB { get; set; }

        int RestPortA { get; set; }
        int RestPortB { get; set; }
    }
}
