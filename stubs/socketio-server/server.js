// Stand-in for the game's socket.io server: it sends every event it receives back to its sender
// as "news" with the same data, and prints what it got. Listens on localhost at $PORT.
const http = require("http");
const { Server } = require("socket.io");

const port = Number(process.env.PORT) || 3000;
const httpServer = http.createServer();
const io = new Server(httpServer);

io.on("connection", (socket) => {
  socket.onAny((eventName, ...args) => {
    console.log("got " + eventName + " " + JSON.stringify(args));
    socket.emit("news", ...args);
  });
});

httpServer.listen(port, "127.0.0.1", () => console.log("listening on 127.0.0.1:" + port));
