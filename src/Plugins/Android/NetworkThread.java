import java.net.DatagramPacket;
import java.net.DatagramSocket;
import java.net.InetSocketAddress;
import java.nio.charset.StandardCharsets;
import java.util.ArrayList;
import java.util.List;

/**
 * Listens for the broadcasts of hosted matches on the discovery port, from its first refresh().
 * A broadcast "name|port" from address A is kept once, as "name|A|port".
 */
public class NetworkThread extends Thread {
  private final int port;
  private final List<String> receivedBroadcasts = new ArrayList<>();

  public NetworkThread(int port) {
    this.port = port;
    setDaemon(true);
  }

  /** Empties the list; the first call starts listening. */
  public synchronized void refresh() {
    receivedBroadcasts.clear();
    if (getState() == State.NEW) {
      start();
    }
  }

  public synchronized String[] getReceivedBroadcasts() {
    return receivedBroadcasts.toArray(new String[0]);
  }

  @Override
  public void run() {
    try (DatagramSocket socket = new DatagramSocket(null)) {
      // Other copies on this device may listen on the same port.
      socket.setReuseAddress(true);
      socket.bind(new InetSocketAddress(port));
      byte[] buffer = new byte[1024];
      while (true) {
        DatagramPacket packet = new DatagramPacket(buffer, buffer.length);
        socket.receive(packet);
        String[] data = new String(packet.getData(), 0, packet.getLength(), StandardCharsets.UTF_8).split("\\|");
        String entry = data[0] + "|" + packet.getAddress().getHostAddress() + "|" + data[1];
        synchronized (this) {
          if (!receivedBroadcasts.contains(entry)) {
            receivedBroadcasts.add(entry);
          }
        }
      }
    } catch (Exception e) {
      e.printStackTrace();
    }
  }
}
