/*
 * Carries a scene name and room id in Bolt packets; Read must take the strings in the order Write
 * puts them, scene first.
 */
using UdpKit;

public class RoomProtocolToken : Bolt.IProtocolToken {
    public string SceneName;
    public string RoomID;

    public void Read(UdpPacket packet) {
        SceneName = packet.ReadString();
        RoomID = packet.ReadString();
    }

    public void Write(UdpPacket packet) {
        packet.WriteString(SceneName);
        packet.WriteString(RoomID);
    }
}
