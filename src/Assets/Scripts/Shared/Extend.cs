public static class Extend { }
