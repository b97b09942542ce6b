public static class Factory { }
