// Stand-in for Unity's bridge to the Java of an Android device: makes an object by its class name
// from the arguments, then calls its methods by reflection, one call a line on standard input
// ("method<TAB>argument..."), one answer a line on standard output; it ends when its input ends.
import java.io.BufferedReader;
import java.io.InputStreamReader;
import java.lang.reflect.Constructor;
import java.lang.reflect.Executable;
import java.lang.reflect.Method;
import java.util.Arrays;

public class Bridge {
  public static void main(String[] args) throws Exception {
    Object target = null;
    for (Constructor<?> constructor : Class.forName(args[0]).getConstructors()) {
      if (constructor.getParameterCount() == args.length - 1) {
        target = constructor.newInstance(arguments(constructor, args));
      }
    }
    BufferedReader in = new BufferedReader(new InputStreamReader(System.in, "UTF-8"));
    for (String line; (line = in.readLine()) != null; ) {
      String[] call = line.split("\t");
      Object result = null;
      for (Method method : target.getClass().getMethods()) {
        if (method.getName().equals(call[0]) && method.getParameterCount() == call.length - 1) {
          result = method.invoke(target, arguments(method, call));
        }
      }
      System.out.println(result instanceof String[] ? String.join("\t", (String[]) result) : "");
      System.out.flush();
    }
  }

  /// Strings after the first, as the parameters' types (int or String).
  private static Object[] arguments(Executable executable, String[] values) {
    Object[] arguments = Arrays.copyOfRange(values, 1, values.length, Object[].class);
    for (int i = 0; i < arguments.length; i++) {
      if (executable.getParameterTypes()[i] == int.class) {
        arguments[i] = Integer.parseInt(values[i + 1]);
      }
    }
    return arguments;
  }
}
