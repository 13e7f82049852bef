using UnityPluginForWindowsPhone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WireTests
{
	// A message built as the game builds one, compressed and framed as Session sends it, comes out
	// of the game's own TCP parser with the fields Messenger reads.
	[Fact]
	public void FramedMessageReadsBackThroughTheParser()
	{
		Message sent = new Message((byte)57);
		myIO.writeInt(12345, sent);
		myIO.writeString("ngu\u1EDDi ch\u01A1i", sent);
		myIO.writeLong(9876543210L, sent);
		myIO.writeBoolean(true, sent);
		byte[] payload = QuickLZ.compress(sent.getBuffer().getData(), 3);
		sent.setIDAck(-2);
		byte[] frame = new byte[10 + payload.Length];
		frame[0] = sent.getCmd();
		frame[1] = 1;
		System.Array.Copy(sent.getIDAack(), 0, frame, 2, 4);
		System.Array.Copy(myIO.int2Bytes(payload.Length), 0, frame, 6, 4);
		System.Array.Copy(payload, 0, frame, 10, payload.Length);

		ShareNetWork.resetpck();
		ShareNetWork.vByteMessage = frame;
		for (int i = 0; i < 5; i++) ShareNetWork.protcpmes();

		Message got = ShareNetWork.messagequeue[0].message;
		ShareNetWork.resetpck();
		Assert.Equal(57, got.getCmd());
		Assert.Equal(12345, myIO.readInt(got));
		Assert.Equal("ngu\u1EDDi ch\u01A1i", myIO.readString(got));
		Assert.Equal(9876543210L, myIO.readLong(got));
		Assert.True(myIO.readBoolean(got));
	}
}
